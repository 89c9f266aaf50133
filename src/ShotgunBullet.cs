/*
 * Spawner that never flies itself: ShootBullet splits the damage across the pellets and builds one
 * straight direction plus numberOfBullets randomly rotated ones. It fires a shotgunPelletPrefab
 * IShootable along each direction and then destroys itself.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class ShotgunBullet : AbstractBullet, IShootable
{
    [SerializeField]
    private GameObject shotgunPelletPrefab;

    [SerializeField]
    private int numberOfBullets;

    [SerializeField]
    private int sprayVariation;

    public void ShootBullet(Collider2D[] ignoreColliders, Vector3 dir, float tspeed, Damage dam, float lifeT,IDamageDealer damageDealer)
    {
        Collider2D myCollider = GetComponent<Collider2D>();

        foreach (var collider in ignoreColliders)
        {
            Physics2D.IgnoreCollision(myCollider, collider);
        }

        direction = dir;
        travelSpeed = tspeed;
        // Integer division truncates: damage 10 split over 3 gives 3 per pellet.
        dam.damage = dam.damage / numberOfBullets;
        isShot = true;

        lifeTime = lifeT;


        // The extra slot holds the unrotated center pellet, so numberOfBullets + 1 pellets fire;
        // with 3 bullets and damage 10, that is 4 pellets of 3 each.
        Vector3[] pelletDirs = new Vector3[numberOfBullets + 1];


        pelletDirs[0] = dir;

        for (int i = 0; i < numberOfBullets; i++)
        {
            // Integer Random.Range picks a whole number of degrees from -sprayVariation to
            // sprayVariation - 1, rotating around the z axis.
            pelletDirs[i + 1] = Quaternion.AngleAxis(Random.Range(-sprayVariation, sprayVariation), Vector3.forward) * dir;
        }

        foreach (var pelletDir in pelletDirs)
        {
            GameObject pellet = Instantiate(shotgunPelletPrefab, transform.position, transform.rotation);
            pellet.GetComponent<IShootable>().ShootBullet(ignoreColliders, pelletDir, tspeed, dam, lifeT,damageDealer);
        }
        Destroy(gameObject);



    }

}
