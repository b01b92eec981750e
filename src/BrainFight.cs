/*
 * Runs a boss fight as a phase counter advanced from Update. The boss bobs in place and fires
 * three-waypoint bullets that drop down one of five columns of the fight area. A sword attack
 * spawns at the top, and the next phase waits until the enemy's HP falls below a threshold. Each
 * stage shortens the fire interval or adds more simultaneous bullets. It reads positions from
 * FightDeltoid.fd and HP from FightController.fc, and it spawns through FightController.fc and
 * GameController.gc. When HP reaches zero, the final transition sets end-of-fight state on
 * GameController and makes the player invulnerable.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrainFight : MonoBehaviour
{
    /// <summary>
    /// Candidate column points. Only their x is used when aiming bullets.
    /// </summary>
    public List<Vector3> targets = new List<Vector3>();
    /// <summary>
    /// Total time in the fight, used as the phase of the bobbing sine.
    /// </summary>
    public float allFightTimer;
    /// <summary>
    /// Time since the last sword spawn or phase reset. It gates when the next sword appears.
    /// </summary>
    public float fightTimer;
    /// <summary>
    /// Accumulates time between volleys. Firing subtracts an interval instead of zeroing it, so
    /// frame overshoot carries into the next volley.
    /// </summary>
    public float attackTimer;
    public int phase;
    public Vector3 startPosition;

    /// <summary>
    /// Switches the music to the boss track and caches the anchor point for the bob. This needs
    /// FightDeltoid.fd to be set already by its Awake.
    /// </summary>
    void Start()
    {
        SoundController.sc.audioSource.clip = SoundController.sc.bossC;
        SoundController.sc.audioSource.Play();
        startPosition = transform.position;
        // Five lower and side points of the fight area. Each one gives a possible column for the
        // falling bullets.
        targets.Add(FightDeltoid.fd.Left);
        targets.Add(FightDeltoid.fd.BotLeft);
        targets.Add(FightDeltoid.fd.Bot);
        targets.Add(FightDeltoid.fd.BotRight);
        targets.Add(FightDeltoid.fd.Right);
    }

    void Update()
    {
        allFightTimer += Time.deltaTime;
        fightTimer += Time.deltaTime;
        attackTimer += Time.deltaTime;

        // Bobs 0.35 units up and down around the start point with a period of about 6.28 seconds.
        // Once HP drops below 1, the position is no longer updated.
        if(FightController.fc.EnemyHp >= 1)
            transform.position = startPosition + Mathf.Sin(allFightTimer) * Vector3.up * 0.35f;

        // Opening phase: after 2 seconds, one straight bullet moves down at 1.5 units per second,
        // and both timers reset.
        if (phase == 0 && fightTimer > 2f)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 3f, "*blub*", 3.5f, Color.red);
            FightController.fc.CreateBullet(transform.position + Vector3.back, Vector3.down * 1.5f);
            fightTimer = 0;
            attackTimer = 0;
            phase++;
        }
        // Volley: the bullet rises 1 unit above the boss, then moves to the chosen column just
        // below the start height, then falls 30 units. The random z offset of up to 0.5 spreads
        // bullets in depth. The threshold is 1.55 but 1.65 is subtracted, so the timer is about
        // -0.1 after firing and the next shot comes roughly 1.65 seconds later.
        if((phase == 1 || phase == 2) && attackTimer > 1.55f)
        {
            Vector3 target = targets[Random.Range(0, targets.Count)];
            float zOffset = Random.Range(-0.5f, 0.5f);
            List<Vector3> targetsLocations = new List<Vector3>();
            targetsLocations.Add(transform.position + Vector3.up);
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 0.5f, transform.position.z + zOffset));
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 30.5f, transform.position.z + zOffset));
            FightController.fc.CreateTargetsBullet(transform.position + Vector3.back, targetsLocations, 2.25f);
            attackTimer -= 1.65f;
        }
        // After 18.75 seconds, a sword spawns at the top and fightTimer resets, which starts the
        // 2.75 second grace period checked in phase 2.
        if (phase == 1 && fightTimer > 18.75f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.Top);
            fightTimer = 0;
            phase++;
        }
        // Advances only once the player has landed a hit, taking HP below 5. fightTimer and
        // attackTimer are not reset here, so phase 3's 16.75 seconds count from the sword spawn.
        if (phase == 2 && fightTimer > 2.75f && FightController.fc.EnemyHp < 5)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 3f + Vector3.up * (0.35f), "*blub*", 3.85f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * 2.8f - Vector3.up * (0.5f), "*blub*", 3.2f, Color.red);
            phase++;
        }

        // Same volley with a 1.45 subtraction, so after firing the timer sits near 0.1 and the gap
        // shrinks to about 1.45 seconds.
        if ((phase == 3 || phase == 4) && attackTimer > 1.55f)
        {
            Vector3 target = targets[Random.Range(0, targets.Count)];
            float zOffset = Random.Range(-0.5f, 0.5f);
            List<Vector3> targetsLocations = new List<Vector3>();
            targetsLocations.Add(transform.position + Vector3.up);
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 0.5f, transform.position.z + zOffset));
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 30.5f, transform.position.z + zOffset));
            FightController.fc.CreateTargetsBullet(transform.position + Vector3.back, targetsLocations, 2.25f);
            // Phase-specific interval. Changing it changes only the cadence of stages 3 and 4.
            attackTimer -= 1.45f;
        }
        if (phase == 3 && fightTimer > 16.75f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.Top);
            fightTimer = 0;
            phase++;
        }
        // Needs HP below 4, so one more hit. attackTimer is zeroed, so the next stage waits a full
        // 1.55 seconds before its first volley.
        if (phase == 4 && fightTimer > 2.75f && FightController.fc.EnemyHp < 4)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 2.7f + Vector3.up * (0.45f), "*blub*", 3.85f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * 2.5f - Vector3.up * (0.35f), "*blub*", 3.2f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * (0.125f) + Vector3.up * (0.65f), "*blub*", 3.6f, Color.red);
            phase++;
            attackTimer = 0;
        }

        // Subtracting 0.95 against a 1.55 threshold leaves about 0.6 after each shot, so volleys
        // come roughly every 0.95 seconds.
        if ((phase == 5 || phase == 6) && attackTimer > 1.55f)
        {
            Vector3 target = targets[Random.Range(0, targets.Count)];
            float zOffset = Random.Range(-0.5f, 0.5f);
            List<Vector3> targetsLocations = new List<Vector3>();
            targetsLocations.Add(transform.position + Vector3.up);
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 0.5f, transform.position.z + zOffset));
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 30.5f, transform.position.z + zOffset));
            FightController.fc.CreateTargetsBullet(transform.position + Vector3.back, targetsLocations, 2.25f);
            attackTimer -= 0.95f;
        }
        if (phase == 5 && fightTimer > 15.75f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.Top);
            fightTimer = 0;
            phase++;
        }
        // Needs HP below 3 before the double-bullet stage begins.
        if (phase == 6 && fightTimer > 2.75f && FightController.fc.EnemyHp < 3)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 2.7f + Vector3.up * (0.45f), "*blub*", 3.85f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * 2.5f - Vector3.up * (0.35f), "*blub*", 3.2f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * (0.125f) + Vector3.up * (0.65f), "*blub*", 3.6f, Color.red);
            phase++;
            attackTimer = 0;
        }

        // Two bullets per volley in different columns, fired about every 1.35 seconds.
        if ((phase >= 7 && phase <= 8) && attackTimer > 1.55f)
        {
            Vector3 target = targets[Random.Range(0, targets.Count)];
            float zOffset = Random.Range(-0.5f, 0.5f);
            List<Vector3> targetsLocations = new List<Vector3>();
            targetsLocations.Add(transform.position + Vector3.up);
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 0.5f, transform.position.z + zOffset));
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 30.5f, transform.position.z + zOffset));
            FightController.fc.CreateTargetsBullet(transform.position + Vector3.back, targetsLocations, 2.25f);
            Vector3 target2 = targets[Random.Range(0, targets.Count)];
            // Redraws until the second point differs from the first, so the two bullets never
            // share a column. This depends on the list holding distinct points.
            while (target2 == target)
                target2 = targets[Random.Range(0, targets.Count)];
            zOffset = Random.Range(-0.5f, 0.5f);
            targetsLocations = new List<Vector3>();
            targetsLocations.Add(transform.position + Vector3.up);
            targetsLocations.Add(new Vector3(target2.x, startPosition.y - 0.5f, transform.position.z + zOffset));
            targetsLocations.Add(new Vector3(target2.x, startPosition.y - 30.5f, transform.position.z + zOffset));
            FightController.fc.CreateTargetsBullet(transform.position + Vector3.back, targetsLocations, 2.25f);
            attackTimer -= 1.35f;
        }
        if (phase == 7 && fightTimer > 14.75f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.Top);
            fightTimer = 0;
            phase++;
        }
        // Needs HP below 2 before the triple-bullet stage.
        if (phase == 8 && fightTimer > 2.75f && FightController.fc.EnemyHp < 2)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 2.7f + Vector3.up * (0.45f), "*blub*", 3.85f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * 2.5f - Vector3.up * (0.35f), "*blub*", 3.2f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * (0.125f) + Vector3.up * (0.65f), "*blub*", 3.6f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * (0.725f) + -Vector3.up * 0.65f, "*blub*", 4.3f, Color.red);
            phase++;
            attackTimer = 0;
        }

        // Three bullets per volley, each in a different column, fired about every 1.375 seconds.
        if ((phase >= 9 && phase <= 10) && attackTimer > 1.55f)
        {
            Vector3 target = targets[Random.Range(0, targets.Count)];
            float zOffset = Random.Range(-0.5f, 0.5f);
            List<Vector3> targetsLocations = new List<Vector3>();
            targetsLocations.Add(transform.position + Vector3.up);
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 0.5f, transform.position.z + zOffset));
            targetsLocations.Add(new Vector3(target.x, startPosition.y - 30.5f, transform.position.z + zOffset));
            FightController.fc.CreateTargetsBullet(transform.position + Vector3.back, targetsLocations, 2.25f);
            Vector3 target2 = targets[Random.Range(0, targets.Count)];
            while (target2 == target)
                target2 = targets[Random.Range(0, targets.Count)];
            zOffset = Random.Range(-0.5f, 0.5f);
            targetsLocations = new List<Vector3>();
            targetsLocations.Add(transform.position + Vector3.up);
            targetsLocations.Add(new Vector3(target2.x, startPosition.y - 0.5f, transform.position.z + zOffset));
            targetsLocations.Add(new Vector3(target2.x, startPosition.y - 30.5f, transform.position.z + zOffset));
            FightController.fc.CreateTargetsBullet(transform.position + Vector3.back, targetsLocations, 2.25f);
            Vector3 target3 = targets[Random.Range(0, targets.Count)];
            // Redraws until the third point differs from both earlier picks, so three of the five
            // columns are always covered.
            while (target3 == target || target3 == target2)
                target3 = targets[Random.Range(0, targets.Count)];
            zOffset = Random.Range(-0.5f, 0.5f);
            targetsLocations = new List<Vector3>();
            targetsLocations.Add(transform.position + Vector3.up);
            targetsLocations.Add(new Vector3(target3.x, startPosition.y - 0.5f, transform.position.z + zOffset));
            targetsLocations.Add(new Vector3(target3.x, startPosition.y - 30.5f, transform.position.z + zOffset));
            FightController.fc.CreateTargetsBullet(transform.position + Vector3.back, targetsLocations, 2.25f);
            attackTimer -= 1.375f;
        }
        if (phase == 9 && fightTimer > 14.75f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.Top);
            fightTimer = 0;
            phase++;
        }
        // The final hit takes HP below 1. This branch runs once, because phase becomes 11 and no
        // later branch matches, which stops all firing.
        if (phase == 10 && fightTimer > 2.75f && FightController.fc.EnemyHp < 1)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * (0.435f), "*blub*", 3.85f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * 3.05f - Vector3.up * (0.335f), "*blub*", 3.2f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * (0.125f) + Vector3.up * (0.675f), "*blub*", 3.6f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position - Vector3.left * (0.7325f) - Vector3.up * 0.625f, "*blub*", 2.6f, Color.red);
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * (0.725f) + -Vector3.up * 0.615f, "*blub*", 3, Color.red);
            phase++;
            attackTimer = 0;
            // Records the boss defeat on GameController before FinishFight. It also sets the song
            // and text to use on the next load.
            GameController.gc.brainDead = true;
            GameController.gc.FinishFight();
            GameController.gc.nextLoadSong = SoundController.sc.stretchedA;
            GameController.gc.nextLoadText = new List<string> { "The moon returned to it's place." };
            // A large invulnerability value keeps bullets still in flight from hurting the player
            // after the win.
            FightPlayerController.fpc.invulnerability = 100;
        }
    }
}
