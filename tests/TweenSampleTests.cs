/*
 * Runs the Basics and Sequences tween samples on bare transforms and samples position, rotation
 * and scale after each stage. One extra 1/60 second makes sure the first stage has finished.
 */
using UnityEngine;
using Xunit;

/// <summary>Job 29: the tween samples.</summary>
public class TweenSampleTests : Part2Scene
{
	[Fact]
	public void BasicsMovesBothCubesByMinusTwoTwoAndBackAgain()
	{
		Transform a = new GameObject("Cube A").transform, b = new GameObject("Cube B").transform;
		b.position = new Vector3(1, 0, 0);
		With(New<Basics>("Basics"), "cubeA", a, "cubeB", b);
		Host.RunFor(1f + 1f / 60);
		// After one second both cubes have moved by (-2, 2, 0) from their starts; after one more
		// second they are back.
		Near(new Vector3(-2, 2, 0), a.position);
		Near(new Vector3(-1, 2, 0), b.position);
		Host.RunFor(1f);
		Near(Vector3.zero, a.position);
		Near(new Vector3(1, 0, 0), b.position);
	}

	[Fact]
	public void SequencesMovesTurnsAndFlattensTheTargetThenPlaysItBack()
	{
		Transform target = new GameObject("Target").transform;
		With(New<Sequences>("Sequences"), "target", target);
		Host.RunFor(1f + 1f / 60);
		Assert.Equal(2f, target.position.y, 3);
		// Forward vectors are compared instead of quaternions, because q and -q give the same
		// rotation.
		Near(Quaternion.Euler(0, 135, 0) * Vector3.forward, target.rotation * Vector3.forward);
		Assert.Equal(1f, target.localScale.y, 3);
		Host.RunFor(1f);
		Near(new Vector3(4, 2, 0), target.position);
		Assert.Equal(0.2f, target.localScale.y, 3);
		Host.RunFor(2f);
		Near(Vector3.zero, target.position);
		Near(Vector3.forward, target.rotation * Vector3.forward);
		Assert.Equal(1f, target.localScale.y, 3);
	}
}
