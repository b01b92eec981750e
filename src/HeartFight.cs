/*
 * Runs the heart boss fight as a numbered phase machine driven by per-frame timers and the enemy's
 * HP from FightController. Phases come in pairs: the even phase spawns hazards for a fixed time
 * and then places an attack pickup with CreateAttack; the odd phase keeps spawning until at least
 * 2.75 seconds have passed and HP has dropped below the next threshold (5, 4, 3, 2, 1). Hazards
 * are explosion warnings and bullets created through FightController at points taken from
 * FightDeltoid, which must exist before Start runs. When HP drops below 1, it records the win on
 * GameController and starts the return to the main world.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeartFight : MonoBehaviour
{

    /// <summary>
    /// allFightTimer drives the bobbing; fightTimer measures time in the current phase and is reset
    /// when a timed phase ends.
    /// </summary>
    public float allFightTimer = 0;
    public float fightTimer = 0;
    /// <summary>
    /// The attack timers count up and lose a fixed amount each time they pass their threshold; this
    /// repeats a spawn at a steady rate.
    /// </summary>
    public float attackTimer = 0;
    public float attackTimer2 = 0;
    public float attackTimer3 = 0;
    public int phase = -1;

    /// <summary>
    /// Unlike targets, this list also holds Top and Mid, so explosions can land in the centre while
    /// bullets cannot aim there.
    /// </summary>
    public List<Vector3> explosionTargets = new List<Vector3>();
    public List<Vector3> targets = new List<Vector3>();

    public Vector3 startPosition;

    public float heartBeatTimer = 0;
    public bool heartBeat = false;

    // Start is called before the first frame update
    void Start()
    {
        SoundController.sc.audioSource.clip = SoundController.sc.bossC;
        SoundController.sc.audioSource.Play();

        startPosition = transform.position;

        targets.Add(FightDeltoid.fd.Left);
        targets.Add(FightDeltoid.fd.TopLeft);
        targets.Add(FightDeltoid.fd.BotLeft);
        targets.Add(FightDeltoid.fd.Bot);
        targets.Add(FightDeltoid.fd.TopRight);
        targets.Add(FightDeltoid.fd.BotRight);
        targets.Add(FightDeltoid.fd.Right);

        explosionTargets.Add(FightDeltoid.fd.Left);
        explosionTargets.Add(FightDeltoid.fd.TopLeft);
        explosionTargets.Add(FightDeltoid.fd.BotLeft);
        explosionTargets.Add(FightDeltoid.fd.Bot);
        explosionTargets.Add(FightDeltoid.fd.Top);
        explosionTargets.Add(FightDeltoid.fd.TopRight);
        explosionTargets.Add(FightDeltoid.fd.BotRight);
        explosionTargets.Add(FightDeltoid.fd.Right);
        explosionTargets.Add(FightDeltoid.fd.Mid);
    }

    // Update is called once per frame
    void Update()
    {
        allFightTimer += Time.deltaTime;

        fightTimer += Time.deltaTime;
        attackTimer += Time.deltaTime;
        attackTimer2 += Time.deltaTime;
        attackTimer3 += Time.deltaTime;

        heartBeatTimer += Time.deltaTime;

        if (FightController.fc.EnemyHp >= 1)
        {
            // About every half second the width snaps to 0.65, then grows back at 2 per second:
            // the 0.35 gap closes in about 0.175 seconds.
            if (heartBeatTimer > 0.495f)
            {
                transform.localScale = new Vector3(0.65f, 1, 1);
                // Subtracting 0.5 instead of zeroing keeps the beats on a steady rhythm when a
                // frame overshoots.
                heartBeatTimer -= 0.5f;
                heartBeat = true;
            }
            else if (1f - transform.localScale.x > 0.001f)
            {
                transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * 2, 1, 1);
                heartBeat = false;
            }
            // Bobs up to 0.05 units above and below the start position; this stops once HP falls
            // below 1.
            transform.position = startPosition + Mathf.Sin(allFightTimer) * Vector3.up * 0.05f;
        }

        if (phase == -1 && fightTimer > 1.5f)
        {
            fightTimer = 0;

            // Opening hazard: a single explosion warning at the centre after 1.5 seconds. The z of
            // 2.5 below the heart places it in front.
            FightController.fc.CreateWarning(new Vector3(FightDeltoid.fd.Mid.x, FightDeltoid.fd.Mid.y, transform.position.z - 2.5f), 1.2f, FightController.fc.ExplosionPrefab);
            phase += 1;
        }

        if (phase == 0 && fightTimer > 0.55f)
        {
            fightTimer = 0;
            attackTimer = 0;
            attackTimer2 = 4f;
            phase += 1;
        }

        if (phase == 1 && fightTimer > 0.8f)
        {
            // Six picks with replacement, so the same point can be chosen more than once.
            for (int i = 0; i < 6; i++)
            {
                Vector3 offset = targets[Random.Range(0, targets.Count)];
                float offsetsansz = Random.Range(-0.5f, 0.5f);
                FightController.fc.CreateWarning(new Vector3(offset.x, offset.y, transform.position.z - 2.5f), 1.5f, FightController.fc.ExplosionPrefab);
            }
            fightTimer = 0;
            attackTimer = 0;
            // At -1 the first spawn of phase 2 waits about 2.25 seconds; after that, each 0.55
            // subtraction leaves the timer just under 1.25, so explosions repeat about every 0.55
            // seconds.
            attackTimer2 = -1;
            phase += 1;
        }

        if (phase == 2 || phase == 3)
        {
            if (attackTimer2 > 1.25f)
            {
                Vector3 offset = explosionTargets[Random.Range(0, explosionTargets.Count)];
                float offsetsansz = Random.Range(-0.5f, 0.5f);
                FightController.fc.CreateWarning(new Vector3(offset.x, offset.y, transform.position.z - 2.5f), 0.9f, FightController.fc.ExplosionPrefab);
                attackTimer2 -= 0.55f;
            }
        }

        if (phase == 2 && fightTimer > 14.75f)
        {
            // After 14.75 seconds of explosions, an attack is placed at TopLeft and the fight
            // waits for HP to drop.
            FightController.fc.CreateAttack(FightDeltoid.fd.TopLeft);
            fightTimer = 0;
            attackTimer2 = 0;
            phase += 1;
        }

        // Explosions from phases 2 and 3 continue until HP is below 5, so this phase lasts as long
        // as the player needs.
        if (phase == 3 && fightTimer > 2.75f && FightController.fc.EnemyHp < 5)
        {
            attackTimer = 0;
            phase += 1;
        }

        if (phase == 4 || phase == 5)
        {
            // Targets the player's current position; reset to 0 on entry, it first fires after
            // 0.65 seconds and then every 0.25 seconds.
            if (attackTimer > 0.65f)
            {
                Vector3 playerPos = new Vector3(FightPlayerController.fpc.transform.position.x, FightPlayerController.fpc.transform.position.y, transform.position.z - 2.5f);

                FightController.fc.CreateWarning(playerPos, 1.2f, FightController.fc.ExplosionPrefab);
                attackTimer -= 0.25f;
            }
        }

        if (phase == 4 && fightTimer > 12.75f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.Mid);
            fightTimer = 0;
            phase += 1;
        }

        // Neither timer changes before this, so the phase 4 spawns carry on until HP drops below
        // 4.
        if (phase == 5 && fightTimer > 2.75f && FightController.fc.EnemyHp < 4)
        {
            attackTimer2 = 0;
            attackTimer = 0;
            phase += 1;
        }


        if (phase == 6 || phase == 7)
        {
            // Subtracting 1.55 from about 0.95 leaves about -0.6, so player-targeted warnings come
            // about every 1.55 seconds.
            if (attackTimer > 0.95f)
            {
                Vector3 playerPos = new Vector3(FightPlayerController.fpc.transform.position.x, FightPlayerController.fpc.transform.position.y, transform.position.z - 2.5f);

                FightController.fc.CreateWarning(playerPos, 1.4f, FightController.fc.ExplosionPrefab);
                attackTimer -= 1.55f;
            }

            if (attackTimer2 > 1.25f)
            {
                Vector3 offset = explosionTargets[Random.Range(0, explosionTargets.Count)];
                float offsetsansz = Random.Range(-0.5f, 0.5f);
                FightController.fc.CreateWarning(new Vector3(offset.x, offset.y, transform.position.z - 2.5f), 0.9f, FightController.fc.ExplosionPrefab);
                // Likewise, random explosions repeat about every 1.65 seconds, the first 1.25
                // seconds after the reset on entry.
                attackTimer2 -= 1.65f;
            }
        }


        if (phase == 6 && fightTimer > 12.75f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.TopLeft);
            fightTimer = 0;
            phase += 1;
        }

        // Only attackTimer3 restarts here; the other two keep their values into phases 8 and 9.
        if (phase == 7 && fightTimer > 2.75f && FightController.fc.EnemyHp < 3)
        {
            phase += 1;
            attackTimer3 = 0;
        }

        if (phase == 8 || phase == 9)
        {

            if (attackTimer > 1.35f)
            {
                Vector3 playerPos = new Vector3(FightPlayerController.fpc.transform.position.x, FightPlayerController.fpc.transform.position.y, transform.position.z - 2.5f);

                FightController.fc.CreateWarning(playerPos, 1.2f, FightController.fc.ExplosionPrefab);
                attackTimer -= 2.25f;
            }
            if (attackTimer2 > 1.15f)
            {
                Vector3 offset = explosionTargets[Random.Range(0, explosionTargets.Count)];
                float offsetsansz = Random.Range(-0.5f, 0.5f);
                FightController.fc.CreateWarning(new Vector3(offset.x, offset.y, transform.position.z - 2.5f), 0.9f, FightController.fc.ExplosionPrefab);
                attackTimer2 -= 1.75f;
            }
            // Bullets start 0.85 above the heart.
            if (attackTimer3 > 0.85f)
            {
                Vector3 offset = targets[Random.Range(0, targets.Count)];
                float offsetsansz = Random.Range(-0.5f, 0.5f);

                List<Vector3> toFollow = new List<Vector3>();
                Vector3 spawnpoint = new Vector3(transform.position.x, transform.position.y + 0.85f, transform.position.z - 2.5f);
                // The one path point lies 20 times as far as the chosen target along the same
                // line: a target 1 unit right of the spawn gives a point 20 units right, so the
                // bullet flies on past it.
                toFollow.Add((new Vector3(offset.x, offset.y, transform.position.z - 2.5f) - spawnpoint) * 20 + spawnpoint);
                FightController.fc.CreateTargetsBullet(spawnpoint, toFollow, 2.25f);
                attackTimer3 -= 2.9f;
            }
        }

        if (phase == 8 && fightTimer > 14.75f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.TopRight);
            fightTimer = 0;
            phase += 1;
        }

        // No timer resets here, so all three spawners carry straight into the final phases.
        if (phase == 9 && fightTimer > 2.75f && FightController.fc.EnemyHp < 2)
        {
            phase += 1;
        }

        // All three spawners run at once: bullets about every 1.65 seconds and every 0.9 seconds,
        // and explosions about every 1.05 seconds.
        if (phase == 10 || phase == 11)
        {
            if (attackTimer > 0.95f)
            {
                Vector3 offset = targets[Random.Range(0, targets.Count)];
                float offsetsansz = Random.Range(-0.5f, 0.5f);

                List<Vector3> toFollow = new List<Vector3>();
                Vector3 spawnpoint = new Vector3(transform.position.x, transform.position.y + 0.85f, transform.position.z - 2.5f);
                toFollow.Add((new Vector3(offset.x, offset.y, transform.position.z - 2.5f) - spawnpoint) * 20 + spawnpoint);
                FightController.fc.CreateTargetsBullet(spawnpoint, toFollow, 2.25f);
                attackTimer -= 1.65f;
            }
            if (attackTimer2 > 1.25f)
            {
                Vector3 offset = explosionTargets[Random.Range(0, explosionTargets.Count)];
                float offsetsansz = Random.Range(-0.5f, 0.5f);
                FightController.fc.CreateWarning(new Vector3(offset.x, offset.y, transform.position.z - 2.5f), 1.2f, FightController.fc.ExplosionPrefab);
                attackTimer2 -= 1.05f;
            }
            if (attackTimer3 > 0.85f)
            {
                Vector3 offset = targets[Random.Range(0, targets.Count)];
                float offsetsansz = Random.Range(-0.5f, 0.5f);

                List<Vector3> toFollow = new List<Vector3>();
                Vector3 spawnpoint = new Vector3(transform.position.x, transform.position.y + 0.85f, transform.position.z - 2.5f);
                toFollow.Add((new Vector3(offset.x, offset.y, transform.position.z - 2.5f) - spawnpoint) * 20 + spawnpoint);
                FightController.fc.CreateTargetsBullet(spawnpoint, toFollow, 2.25f);
                attackTimer3 -= 0.9f;
            }
        }

        if (phase == 10 && fightTimer > 14.75f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.Top);
            fightTimer = 0;
            phase += 1;
        }

        // Phase 12 matches no branch, so all spawning stops once the last hit lands.
        if (phase == 11 && fightTimer > 2.75f && FightController.fc.EnemyHp < 1)
        {
            phase += 1;
            attackTimer = 0;

            GameController.gc.heartDead = true;
            GameController.gc.FinishFight();
            GameController.gc.nextLoadSong = SoundController.sc.stretchedA;
            GameController.gc.nextLoadText = new List<string>() {"The fridge also contained the Sun.\nThe Sun returned to it's place."};
            // A large invulnerability value keeps the player from being hit while the fight fades
            // out.
            FightPlayerController.fpc.invulnerability = 100;
        }
    }
}
