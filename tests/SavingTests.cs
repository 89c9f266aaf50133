/*
 * Checks that values written through SaveFactory reach disk on pause, on reset and on an explicit
 * Save. It does this by opening a second file over the same folder, as a new run would. NewRun
 * points persistentDataPath at that folder and picks the plain or crypted file type to match. A
 * unique marker per test keeps values left on disk by earlier runs from passing a read-back.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZENRIVAN.SaveX;

/// <summary>Job 20: saving - values reach files under the persistent path and a new run reads them back.</summary>
public class SavingTests : Part2Scene
{
	/// <summary>The folder the (process-wide) save file was opened in; a new run reads from there.</summary>
	static string FolderOf(IPlayerPrefs file) => Path.GetDirectoryName((string)typeof(PlayerPrefsFile)
		.GetField("path", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(file));

	static PlayerPrefsFile NewRun(IPlayerPrefs file)
	{
		Application.persistentDataPath = FolderOf(file);
		// The new file is opened by name in the redirected folder, so it reads whatever the first
		// file wrote there.
		return file is CryptedPlayerPrefsFile ? new CryptedPlayerPrefsFile(FilesystemFactory.FileSystem, "save.dat")
			: new PlayerPrefsFile(FilesystemFactory.FileSystem, "save.json");
	}

	[Fact]
	public void SavedValuesAreReadBackByANewRunAndTheCryptedFileIsNotPlainText()
	{
		Make("Saver", typeof(SaveAndCloseFileSystemOnDestroy));
		string marker = Guid.NewGuid().ToString("N");
		SaveFactory.SaveFile.SetString("test_paused", marker);
		Host.SetApplicationPaused(true);
		Assert.Equal(marker, NewRun(SaveFactory.SaveFile).GetString("test_paused", null));

		SaveFactory.SaveFile.SetString("test_quit", marker);
		Host.Reset();
		Assert.Equal(marker, NewRun(SaveFactory.SaveFile).GetString("test_quit", null));

		SaveFactory.CryptedSaveFile.SetString("test_secret", marker);
		SaveFactory.CryptedSaveFile.Save();
		Assert.Equal(marker, NewRun(SaveFactory.CryptedSaveFile).GetString("test_secret", null));
		// The crypted file on disk must contain neither the stored value nor its key as plain
		// text.
		string onDisk = File.ReadAllText(Path.Combine(FolderOf(SaveFactory.CryptedSaveFile), "save.dat"));
		Assert.DoesNotContain(marker, onDisk);
		Assert.DoesNotContain("test_secret", onDisk);
	}

	[Fact]
	public void OnlyTheFirstSaverLivesOnAcrossScenesAndADuplicateDoesNotSave()
	{
		GameObject first = Make("Saver", typeof(SaveAndCloseFileSystemOnDestroy));
		GameObject second = Make("Another saver", typeof(SaveAndCloseFileSystemOnDestroy));
		string marker = Guid.NewGuid().ToString("N");
		SaveFactory.SaveFile.SetString("test_duplicate", marker);
		Host.Frame();
		// By the first frame the duplicate saver has removed its own component. Nothing has been
		// written yet, so a new run finds no value.
		Assert.Null(second.GetComponent<SaveAndCloseFileSystemOnDestroy>());
		Assert.Null(NewRun(SaveFactory.SaveFile).GetString("test_duplicate", null));

		// After the scene change only the first saver's object is still alive.
		SceneManager.LoadSceneAsync("Main Menu");
		Host.Frame();
		Host.Frame();
		Assert.True(first != null);
		Assert.True(second == null);
	}
}
