/*
 * Runs a timed boss fight in phases. Each frame it advances several timers, flips the sprite on a
 * randomized beat, and fires bullets, explosion warnings and waypoint bullets through
 * FightController according to the current phase. The phase moves from 0 up to 5 when fightTimer
 * and FightController's EnemyHp pass thresholds. The last step hands control to GameController
 * with the next song, text and colors. Lane and target positions are copied from FightDeltoid once
 * in Start. The attacks counter limits CreateAttack calls to two, and it is reset when entering
 * phases 2 and 3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoulFight : MonoBehaviour
{
    /// <summary>
    /// allFightTimer is never reset and drives the sway. fightTimer is the per-phase clock, and it
    /// is reset by CreateAttack calls, not by phase changes.
    /// </summary>
    public float allFightTimer=0;
    public float fightTimer=0;
    /// <summary>
    /// Each attack timer fires once it passes a threshold and then subtracts a period, so leftover
    /// time carries into the next cycle. A negative value delays the first shot.
    /// </summary>
    public float attackTimer=0;
    public float attackTimer2=0;
    public float attackTimer3=0;
    public int phase=0;
    public List<Vector3>explosionTargets = new List<Vector3>();
    public List<Vector3> targets = new List<Vector3>();
    /// <summary>
    /// Only the y of a horizontal lane and only the x of a vertical lane are read when warnings are
    /// placed.
    /// </summary>
    public List<Vector3> horizontalLanes = new List<Vector3>();
    public List<Vector3> verticalLanes = new List<Vector3>();

    /// <summary>
    /// The sway anchor, captured in Start. While EnemyHp is at least 1, the position is rewritten
    /// from it every frame.
    /// </summary>
    public Vector3 startPosition;
    public float beatTimer;
    public bool beat;
    public int attacks;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces whatever clip the persistent SoundController was playing.
        SoundController.sc.audioSource.clip=SoundController.sc.dummyR;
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

        horizontalLanes.Add(FightDeltoid.fd.Top);
        horizontalLanes.Add(FightDeltoid.fd.TopLeft);
        horizontalLanes.Add(FightDeltoid.fd.Left);
        horizontalLanes.Add(FightDeltoid.fd.BotLeft);
        horizontalLanes.Add(FightDeltoid.fd.Bot);
       
        verticalLanes.Add(FightDeltoid.fd.Top);
        verticalLanes.Add(FightDeltoid.fd.TopLeft);
        verticalLanes.Add(FightDeltoid.fd.Left);
        verticalLanes.Add(FightDeltoid.fd.TopRight);
        verticalLanes.Add(FightDeltoid.fd.Right);

    }

    // Update is called once per frame
    void Update()
    {
        allFightTimer += Time.deltaTime;
        fightTimer += Time.deltaTime;
        attackTimer += Time.deltaTime;
        attackTimer2 += Time.deltaTime;
        attackTimer3 += Time.deltaTime;
        beatTimer += Time.deltaTime;
        if (FightController.fc.EnemyHp >= 1)
        {
            // Once beatTimer passes 3.495 the sprite mirrors and beat becomes true. Then 3.65 to
            // 6.5 is subtracted. Example: with a random value of 0, about 3.5 drops to -0.4, so
            // the next flip comes about 3.9 s later.
            if (beatTimer > 3.495f)
            {
                GetComponent<SpriteRenderer>().flipX = !GetComponent<SpriteRenderer>().flipX;
                beat = true;
                beatTimer -= 3.9f + Random.Range(-0.25f, 2.6f);
            }
            else if (1 - transform.localScale.x > 0.001f)
            {
                beat = false;
            }
            
            // Traces a small ellipse around startPosition, 0.0075 units wide and 0.001 units tall,
            // one loop per 2π seconds.
            transform.position = startPosition + Mathf.Sin(allFightTimer) * Vector3.up * 0.001f + Mathf.Cos(allFightTimer) * Vector3.left * 0.0075f;
        }
        else
        {
            // Once EnemyHp drops below 1 the sprite is hidden, but the timers and phase logic
            // below keep running.
            GetComponent<SpriteRenderer>().enabled = false;
        }

        // Phase 0 is a 0.55 s lead-in. Setting attackTimer to -7 delays the first aimed shot of
        // phase 1 by 8.25 s, the time to climb from -7 to 1.25.
        if (phase == 0 && fightTimer > 0.55f)
        {
            fightTimer = 0;
            attackTimer = -7;
            attackTimer2 = 0;
            phase++;
        }

        if (phase == 1)
        {
            if(attackTimer > 1.25f)
            {
                // Aims at the player's x and y but keeps this object's z, so the normalized
                // direction stays in the 2D plane before it is scaled by 2.
                Vector3 targetDir = new Vector3(FightPlayerController.fpc.transform.position.x, FightPlayerController.fpc.transform.position.y,transform.position.z) - transform.position;
                targetDir.Normalize();
                FightController.fc.CreateBullet(transform.position + Vector3.forward, targetDir * 2);

                // Dropping from just above 1.25 to about -1.5 repeats aimed shots roughly every
                // 2.75 s.
                attackTimer -= 2.75f;
            }

            if (attackTimer2 > 1.25f)
            {
                
                Vector3 lane = horizontalLanes[Random.Range(0, horizontalLanes.Count)];
                for (int i = 0; i < 10; i++)
                {
                    // Ten warnings along the lane's y start at Left.x, spaced LengthX*2/10 apart.
                    // Example: with LengthX 3 they sit at Left.x plus 0, 0.6, up to 5.4.
                    Vector3 position = new Vector3(FightDeltoid.fd.Left.x + FightDeltoid.fd.LengthX * 2 * (i / 10f), lane.y, transform.position.z - 2.5f);
                    FightController.fc.CreateWarning(position, 1.05f, FightController.fc.ExplosionPrefab);
                }

                attackTimer2 -= 1.55f;
            }
        }

        // After 12.75 s on fightTimer comes a CreateAttack, at most twice. Resetting fightTimer
        // here also holds off the phase exit below for another 2.75 s.
        if(phase==1 && fightTimer > 12.75f && attacks < 2)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.TopLeft);
            fightTimer = 0;
            attackTimer2 = 0;
            attacks++;
        }

        // Phase 1 ends once EnemyHp drops below 5 and fightTimer is past 2.75. fightTimer itself
        // carries over into phase 2.
        if(phase==1 && fightTimer > 2.75f && FightController.fc.EnemyHp < 5)
        {
            attackTimer = 0;

            phase++;
            attacks = 0;
        }

        if (phase == 2)
        {
            if (attackTimer2 > 1.25f)
            {

                Vector3 lane = horizontalLanes[Random.Range(0, horizontalLanes.Count)];
                for (int i = 0; i < 10; i++)
                {
                    Vector3 position = new Vector3(FightDeltoid.fd.Left.x + FightDeltoid.fd.LengthX * 2 * (i / 10f), lane.y, transform.position.z - 2.5f);
                    FightController.fc.CreateWarning(position, 1.05f, FightController.fc.ExplosionPrefab);
                }

                // Phase 2 adds a column in the same volley: ten warnings going down from Top.y at
                // a random vertical lane's x. The volley repeats about every 1.15 s.
                lane = verticalLanes[Random.Range(0, verticalLanes.Count)];
                for (int i = 0; i < 10; i++)
                {
                    Vector3 position = new Vector3(lane.x, FightDeltoid.fd.Top.y - FightDeltoid.fd.LengthY * 2 * (i / 10f), transform.position.z - 2.5f);
                    FightController.fc.CreateWarning(position, 1.05f, FightController.fc.ExplosionPrefab);
                }

                attackTimer2 -= 1.15f;

            }
        }

        if (phase == 2 && fightTimer > 12.75f && attacks < 2)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.Top);
            fightTimer = 0;
            attacks++;
        }

        // All three attack timers are zeroed, so phase 3's two bullets first fire after 1.45 s and
        // 1.25 s.
        if (phase == 2 && fightTimer > 2.75f && FightController.fc.EnemyHp < 3)
        {
            attackTimer = 0;
            attackTimer2 = 0;
            attackTimer3 = 0;
            phase++;
            attacks = 0;
        }

        if(phase == 3 || phase == 4)
        {
            if (attackTimer > 1.45f)
            {
                // Spawns 0.25 right of the boss and repeats about every 1.415 s. The second bullet
                // below spawns 0.25 left and repeats every 1.215 s.
                Vector3 lane = horizontalLanes[Random.Range(0, horizontalLanes.Count)];
                // The bullet sweeps down-left of the boss, across to the lane's left edge, then far
                // right, where it gets destroyed.
                List<Vector3> targetsLocations = new List<Vector3>();
                targetsLocations.Add(new Vector3(FightDeltoid.fd.Left.x - 2, transform.position.y - 0.75f, transform.position.z - 2.5f));
                targetsLocations.Add(new Vector3(FightDeltoid.fd.Left.x - 2, lane.y, transform.position.z - 2.5f));
                targetsLocations.Add(new Vector3(FightDeltoid.fd.Right.x + 20f, lane.y, transform.position.z - 2.5f));

                FightController.fc.CreateTargetsBullet(new Vector3(transform.position.x + 0.25f, transform.position.y + 0.45f, transform.position.z - 2.5f),targetsLocations,3f);

                attackTimer -= 1.415f;
            }

            if (attackTimer2 > 1.25f)
            {
                Vector3 lane = horizontalLanes[Random.Range(0, horizontalLanes.Count)];
                List<Vector3> targetsLocations = new List<Vector3>();
                targetsLocations.Add(new Vector3(FightDeltoid.fd.Left.x - 2, transform.position.y - 0.75f, transform.position.z - 2.5f));
                targetsLocations.Add(new Vector3(FightDeltoid.fd.Left.x - 2, lane.y, transform.position.z - 2.5f));
                targetsLocations.Add(new Vector3(FightDeltoid.fd.Right.x + 20f, lane.y, transform.position.z - 2.5f));
                FightController.fc.CreateTargetsBullet(new Vector3(transform.position.x - 0.25f, transform.position.y + 0.45f, transform.position.z - 2.5f), targetsLocations, 3f);

                attackTimer2 -= 1.215f;
            }
        }

        // Each warning lands within 0.25 of Mid. Dropping from just above 0.25 to about -0.45
        // gives one warning about every 0.7 s.
        if (phase == 4 && attackTimer3 > 0.25f)
        {
            Vector3 position = new Vector3(FightDeltoid.fd.Mid.x + Random.Range(-0.25f, 0.25f) , FightDeltoid.fd.Mid.y + Random.Range(-0.25f, 0.25f), transform.position.z - 2.5f);
            FightController.fc.CreateWarning(position, 0.95f, FightController.fc.ExplosionPrefab);
            attackTimer3 -= 0.7f;
        }

        // attacks is not reset here, so the two CreateAttack calls allowed below are shared across
        // phases 3 and 4.
        if(phase==3 && fightTimer > 1.75f && FightController.fc.EnemyHp < 2)
        {
            phase++;
            attackTimer3 = 0;
        }

        if(phase==3 || phase == 4)
        {
            // CreateAttack calls here are spaced 15.75 s apart, not 12.75 s.
            if(fightTimer > 15.75f && attacks < 2)
            {
                FightController.fc.CreateAttack(FightDeltoid.fd.TopRight);
                fightTimer = 0;
                attacks++;
            }
        }

        // Runs once, because phase becomes 5 and no branch acts on 5. It marks the soul dead,
        // calls FinishFight, sets the next song, text, colors and world position, and gives the
        // player invulnerability 100.
        if (phase == 4 && fightTimer > 1.75f && FightController.fc.EnemyHp < 1)
        {
            phase++;
            attackTimer = 0;
            GameController.gc.soulDead = true;

            GameController.gc.nextLoadSong = SoundController.sc.stretchedB;
            GameController.gc.FinishFight();
            GameController.gc.nextLoadText = new List<string>(new string[] { "?" });
            GameController.gc.cameraBackgroundOnLoad = Color.white;
            GameController.gc.starColorOnLoad = Color.gray;
            GameController.gc.previousMainWorldPosition = new Vector3(73, 0, -5);

            FightPlayerController.fpc.invulnerability = 100;
        }

    }


}
