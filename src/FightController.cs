/*
 * Keeps the fight's HP for both sides and spawns bullets, sword attacks and warnings. Other
 * scripts reach it through the static fc, set in Awake. Hits change HP, shake the camera and push
 * new values to HealthBarController. Player death reloads the active scene, which resets the
 * fight. Enemy death is only logged, and the fight scripts detect it by polling EnemyHp.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FightController : MonoBehaviour
{
    public static FightController fc;

    public int PlayerHp = 3;
    public int MaxPlayerHp = 3;

    public int EnemyHp = 5;
    public int MaxEnemyHp = 5;

    public GameObject BulletPrefab;
    public GameObject TargetsBulletPrefab;
    public GameObject AttackPrefab;
    public GameObject WarningPrefab;
    public GameObject ExplosionPrefab;

    void Awake()
    {
        fc = this;
    }

    void Start()
    {
        // Fills the health bars once, so they match the starting values before any hit.
        HealthBarController.hbc.UpdatePlayerHp(PlayerHp, MaxPlayerHp);
        HealthBarController.hbc.UpdateEnemyHp(EnemyHp, MaxEnemyHp);
    }

    void Update()
    {
    }

    /// <summary>
    /// Each call removes exactly one HP with no lower clamp. The shake's first argument ranges from
    /// 0.25 to 0.6 and its second from 0.4 to 0.75.
    /// </summary>
    public void PlayerHit()
    {
        PlayerHp -= 1;
        Camera.main.GetComponent<CameraShake>().ShakeCamera(0.35f + Random.Range(-0.1f, 0.25f), 0.5f + Random.Range(-0.1f, 0.25f));
        HealthBarController.hbc.UpdatePlayerHp(PlayerHp, MaxPlayerHp);

        if (PlayerHp <= 0)
        {
            Debug.Log("player died!");
            PlayerDied();
        }
    }

    /// <summary>
    /// Only decrements and updates the bar. The phase logic in the fight scripts ends the fight
    /// when EnemyHp reaches zero.
    /// </summary>
    public void PlayerAttack()
    {
        EnemyHp -= 1;
        Camera.main.GetComponent<CameraShake>().ShakeCamera(0.15f + Random.Range(-0.1f, 0.25f), 0.45f + Random.Range(-0.1f, 0.25f));
        HealthBarController.hbc.UpdateEnemyHp(EnemyHp, MaxEnemyHp);
        if(EnemyHp <= 0)
        {
            Debug.Log("enemy died!");
        }
    }

    public void CreateBullet(Vector3 startPos, Vector3 dir)
    {
        Bullet bullet = GameObject.Instantiate(BulletPrefab, startPos, Quaternion.identity).GetComponent<Bullet>();
        bullet.moveDirection = dir;
    }

    public void CreateTargetsBullet(Vector3 startPos, System.Collections.Generic.List<Vector3> targets, float speed)
    {
        GameObject bullet = GameObject.Instantiate(TargetsBulletPrefab, startPos, Quaternion.identity);
        // Stores the caller's list reference, so callers build a new list for each bullet.
        bullet.GetComponent<TargetsBullet>().targets = targets;
        bullet.GetComponent<TargetsBullet>().speed = speed;
    }

    /// <summary>
    /// The spawned warning is given a lifetime and the object to spawn when that lifetime ends.
    /// </summary>
    public void CreateWarning(Vector3 startPos, float duration, GameObject toCreate)
    {
        GameObject warning = GameObject.Instantiate(WarningPrefab, startPos, Quaternion.identity);
        warning.GetComponent<FightWarning>().duration = duration;
        warning.GetComponent<FightWarning>().toSpawnOnDeath = toCreate;
    }

    public void CreateAttack(Vector3 startPos)
    {
        GameObject.Instantiate(AttackPrefab, startPos, Quaternion.identity);
    }

    public void PlayerDied()
    {
        // Reloads by build index, so every object in the scene, including HP, starts over.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
