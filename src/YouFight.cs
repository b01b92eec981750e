/*
 * Runs a timed, scripted boss fight. Start picks the music, stores the starting positions and
 * builds lists of arena points from FightDeltoid.fd. Each frame Update advances the timers, eases
 * the head toward headTargetPosition, and runs the block for the current phase, which spawns
 * bullets or warnings through FightController.fc. When fightTimer passes a phase's length, that
 * block resets the timers, moves to the next phase, sets player hp back to 3, lowers enemy hp and
 * shows damage text. The phase checks are separate ifs rather than else-ifs, so in the frame a
 * phase advances, the next phase's block also runs. After phase 9 the phase becomes 10, which has
 * no block, and the game ending is scheduled.
 */
using System.Collections.Generic;
using UnityEngine;

public class YouFight : MonoBehaviour
{
    /// <summary>
    /// Never reset, so it keeps counting through every phase; it is the angle, in radians, for the
    /// head's circling in phase 6 and its swaying in phase 7.
    /// </summary>
    public float allFightTimer;
    /// <summary>
    /// Time spent in the current phase. Every phase change sets it back to 0.
    /// </summary>
    public float fightTimer;
    /// <summary>
    /// Attack cadence timer. When an attack fires, its period is subtracted instead of zeroing the
    /// timer, so leftover time carries over. Negative values set at a phase change delay that
    /// phase's first attack.
    /// </summary>
    public float attackTimer;
    public float attackTimer2;
    public float attackTimer3;
    /// <summary>
    /// Index of the current phase. It runs 0 through 9 and ends at 10.
    /// </summary>
    public int phase;

    /// <summary>
    /// Recorded in Start. Phases 1 and 2 use its y as the fixed height their bullet paths go down
    /// from.
    /// </summary>
    public Vector3 startPosition;

    public GameObject head;
    /// <summary>
    /// Current head speed. Update ramps it toward targetHeadSpeed.
    /// </summary>
    float headSpeed = 3f;
    float targetHeadSpeed = 3f;

    /// <summary>
    /// Nine arena points: the eight around the edge plus Mid. Used as explosion spots and as aim
    /// points.
    /// </summary>
    List<Vector3> explosionTargets = new List<Vector3>();
    /// <summary>
    /// Five points along the left, bottom and right. Only their x is used for volley columns
    /// (phases 1–2); phase 7 aims at the whole point.
    /// </summary>
    List<Vector3> targets = new List<Vector3>();
    /// <summary>
    /// Only the y of these points is used, as the row height for phase 4's horizontal warning
    /// lines.
    /// </summary>
    List<Vector3> horizontalLanes = new List<Vector3>();
    /// <summary>
    /// Only the x of these points is used, as the column for phase 4's vertical warning lines.
    /// </summary>
    List<Vector3> verticalLanes = new List<Vector3>();
    /// <summary>
    /// Four head stops, each 0.95 units outward from the left, top, right or bottom point. Phase 5
    /// uses them, and index 3 is the bottom one.
    /// </summary>
    List<Vector3> headRandomPositions = new List<Vector3>();
    Vector3 headStartPosition;
    Vector3 headTargetPosition;

    float beatTimer;

    /// <summary>
    /// Reads FightDeltoid.fd, SoundController.sc and head, so those must be set up before this
    /// runs. Plays the boss track once, without looping.
    /// </summary>
    void Start()
    {
        SoundController.sc.audioSource.clip = SoundController.sc.bossB;
        SoundController.sc.audioSource.loop = false;
        SoundController.sc.audioSource.Play();

        // The head's start is stored as its target too, so the head stays still until a phase
        // changes the target.
        startPosition = transform.position;

        headStartPosition = head.transform.position;
        headTargetPosition = headStartPosition;

        targets.Add(FightDeltoid.fd.Left);
        targets.Add(FightDeltoid.fd.BotLeft);
        targets.Add(FightDeltoid.fd.Bot);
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

        headRandomPositions.Add(FightDeltoid.fd.Left + Vector3.left * 0.95f);
        headRandomPositions.Add(FightDeltoid.fd.Top + Vector3.up * 0.95f);
        headRandomPositions.Add(FightDeltoid.fd.Right + Vector3.right * 0.95f);
        headRandomPositions.Add(FightDeltoid.fd.Bot+ Vector3.down * 0.95f);
    }

    /// <summary>
    /// All timers advance before the phase logic, so every threshold below is compared against this
    /// frame's values.
    /// </summary>
    void Update()
    {
        allFightTimer += Time.deltaTime;
        fightTimer += Time.deltaTime;
        attackTimer += Time.deltaTime;
        attackTimer2 += Time.deltaTime;
        attackTimer3 += Time.deltaTime;
        beatTimer += Time.deltaTime;

        // delta is taken before the head moves this frame. Phase 5 reuses it later, so it also
        // ignores any new target set during this frame.
        Vector3 delta = headTargetPosition - head.transform.position;
        if (delta.magnitude > 0.025f)
        {
            // Ramps the speed toward the target in steps of targetHeadSpeed*deltaTime*10. Example:
            // from 3.05 toward 9.5 at 60 fps, each step is about 1.58, so the speed passes the
            // target within about four frames. The step is not clamped, so the speed can land on
            // either side of the target.
            if(Mathf.Abs(targetHeadSpeed - headSpeed) > 0.1f)
            {
                float direction = Mathf.Sign(targetHeadSpeed - headSpeed);

                headSpeed += direction * targetHeadSpeed * Time.deltaTime * 10f;
            }

            // Moves at a fixed speed along the direction to the target. Movement stops once the
            // head is within 0.025 units.
            head.transform.position += delta.normalized * Time.deltaTime * headSpeed;
        }

        // Gives the head 0.95 s before any attack starts.
        if (phase == 0) // head moves in
        {
            if (fightTimer > 0.95f)
            {
                fightTimer = 0;
                attackTimer = 0;
                attackTimer2 = 0;
                phase++;
            }
        }
        // Each volley is one bullet that follows three waypoints: just above the boss, then down
        // to a random target's x at startPosition.y − 0.5, then 30 units further down that column.
        if (phase == 1) // spray bullets down volleys
        {
            if (attackTimer > 1.25f)
            {
                Vector3 target = targets[Random.Range(0, targets.Count)];
                float xOffSet = Random.Range(-0.5f, 0.5f);

                List<Vector3> targetsLocations = new List<Vector3>();

                targetsLocations.Add(transform.position + Vector3.up);
                targetsLocations.Add(new Vector3(target.x, startPosition.y - 0.5f, transform.position.z - 4.5f));
                targetsLocations.Add(new Vector3(target.x, startPosition.y - 30.5f, transform.position.z - 4.5f));
                FightController.fc.CreateTargetsBullet(transform.position + Vector3.back + Vector3.up * 2, targetsLocations, 2.25f);

                // The first volley comes at 1.25 s. Afterwards the timer drops to about 0.7, so a
                // volley follows roughly every 0.55 s.
                attackTimer -= 0.55f;
            }

            // Ends after 8.5 s. The enemy takes no hp loss here; only the player attack and the
            // "-1" text are shown.
            if (fightTimer > 8.5f)
            {
                fightTimer = 0;
                attackTimer = 0;
                attackTimer2 = 0;
                phase++;

                FightController.fc.PlayerHp = 3;
                FightController.fc.PlayerAttack();

                HealthBarController.hbc.UpdatePlayerHp(FightController.fc.PlayerHp, FightController.fc.MaxPlayerHp);
                GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * 0.45f, "-1", 3.85f, Color.gray);
            }
        }
        // Same as phase 1, but each round fires three columns at distinct targets.
        if (phase == 2) // spray bullets down volleys x3
        {
            if (attackTimer > 1.05f)
            {
                Vector3 target = targets[Random.Range(0, targets.Count)];

                List<Vector3> targetsLocations = new List<Vector3>();

                targetsLocations.Add(transform.position + Vector3.up);
                targetsLocations.Add(new Vector3(target.x, startPosition.y - 0.5f, transform.position.z - 4.5f));
                targetsLocations.Add(new Vector3(target.x, startPosition.y - 30.5f, transform.position.z - 4.5f));
                FightController.fc.CreateTargetsBullet(transform.position + Vector3.back + Vector3.up * 2, targetsLocations, 2.25f);

                Vector3 target2 = targets[Random.Range(0, targets.Count)];
                // These redraw loops end only if targets holds at least three different points.
                // The five added in Start meet this when those arena points differ.
                while (target2 == target)
                {
                    target2 = targets[Random.Range(0, targets.Count)];
                }

                targetsLocations = new List<Vector3>();

                targetsLocations.Add(transform.position + Vector3.up);
                targetsLocations.Add(new Vector3(target2.x, startPosition.y - 0.5f, transform.position.z - 4.5f));
                targetsLocations.Add(new Vector3(target2.x, startPosition.y - 30.5f, transform.position.z - 4.5f));
                FightController.fc.CreateTargetsBullet(transform.position + Vector3.back + Vector3.up * 2, targetsLocations, 2.25f);

                Vector3 target3 = targets[Random.Range(0, targets.Count)];
                while (target3 == target || target3 == target2)
                {
                    target3 = targets[Random.Range(0, targets.Count)];
                }

                targetsLocations = new List<Vector3>();

                targetsLocations.Add(transform.position + Vector3.up);
                targetsLocations.Add(new Vector3(target3.x, startPosition.y - 0.5f, transform.position.z - 4.5f));
                targetsLocations.Add(new Vector3(target3.x, startPosition.y - 30.5f, transform.position.z - 4.5f));
                FightController.fc.CreateTargetsBullet(transform.position + Vector3.back + Vector3.up * 2, targetsLocations, 2.25f);

                // The first round comes at 1.05 s, then one about every 0.875 s.
                attackTimer -= 0.875f;
            }

            // The timers are set to −3, so phase 3's first warning comes only about 3.95 s in.
            if (fightTimer > 11.5f)
            {
                fightTimer = 0;
                attackTimer = -3f;
                attackTimer2 = -3f;
                attackTimer3 = -3f;
                phase++;

                FightController.fc.PlayerHp = 3;
                FightController.fc.EnemyHp--;
                FightController.fc.PlayerAttack();

                HealthBarController.hbc.UpdatePlayerHp(FightController.fc.PlayerHp, FightController.fc.MaxPlayerHp);
                GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * 0.45f, "-2", 3.85f, Color.gray);
            }
        }
        if (phase == 3) // fade out warnings
        {
            // Places a warning on the player's current x and y. With the −3 start, the first one
            // lands at about 3.95 s, then one every 1.35 s.
            if (attackTimer > 0.95f)
            {
                Vector3 position = new Vector3(FightPlayerController.fpc.transform.position.x, FightPlayerController.fpc.transform.position.y, transform.position.z - 2.5f);

                FightController.fc.CreateWarning(position, 1.2f, FightController.fc.ExplosionPrefab);

                attackTimer -= 1.35f;
            }

            // A second, independent stream of warnings on random arena points: the first at about
            // 4.25 s, then one every 1.15 s.
            if (attackTimer2 > 1.25f)
            {
                Vector3 position = explosionTargets[Random.Range(0, explosionTargets.Count)];

                float xOffSet = Random.Range(-0.5f, 0.5f);

                FightController.fc.CreateWarning(new Vector3(position.x, position.y, transform.position.z - 2.5f), 1.2f, FightController.fc.ExplosionPrefab);

                attackTimer2 -= 1.15f;
            }

            if (fightTimer > 12f)
            {
                fightTimer = 0;
                attackTimer = -3f;
                attackTimer2 = -3f;
                attackTimer3 = -3f;
                phase++;

                FightController.fc.PlayerHp = 3;
                FightController.fc.EnemyHp -= 2;
                FightController.fc.PlayerAttack();

                HealthBarController.hbc.UpdatePlayerHp(FightController.fc.PlayerHp, FightController.fc.MaxPlayerHp);
                GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * 0.45f, "-3", 3.85f, Color.gray);
            }
        }
        if (phase == 4) // spray fade3 warnings
        {
            // From a −3 start, the first lane pair comes at about 4.25 s, then one about every
            // 0.925 s.
            if (attackTimer2 > 1.25f)
            {
                Vector3 horizontalTarget = horizontalLanes[Random.Range(0, horizontalLanes.Count)];
                for (int a = 0; a < 10; a++)
                {
                    // Ten warnings in a row at the lane's height. x starts at Left.x and steps by
                    // LengthX*2/10, so a = 9 sits at Left.x + 1.8·LengthX.
                    Vector3 position = new Vector3(FightDeltoid.fd.Left.x + FightDeltoid.fd.LengthX * 2 * (a / 10.0f), horizontalTarget.y, transform.position.z - 2.5f);
                    FightController.fc.CreateWarning(position, 0.95f, FightController.fc.ExplosionPrefab);
                }

                Vector3 verticalTarget = verticalLanes[Random.Range(0, verticalLanes.Count)];
                for (int a = 0; a < 10; a++)
                {
                    // Ten warnings in a column at the lane's x, stepping down from Top.y by
                    // LengthY*2/10 each.
                    Vector3 position = new Vector3(verticalTarget.x, FightDeltoid.fd.Top.y - FightDeltoid.fd.LengthY * 2 * (a / 10.0f), transform.position.z - 2.5f);
                    FightController.fc.CreateWarning(position, 0.95f, FightController.fc.ExplosionPrefab);
                }

                attackTimer2 -= 0.925f;
            }

            // Sends the head toward the bottom stop, headRandomPositions[3], with the speed ramp
            // restarted. attackTimer2 = −0.75 delays phase 5's first relocation to 2.4 s.
            if (fightTimer > 12f)
            {
                fightTimer = 0;
                attackTimer = 0f;
                attackTimer2 = -0.75f;
                attackTimer3 = -0.95f;

                phase++;

                FightController.fc.PlayerHp = 3;
                FightController.fc.EnemyHp -= 4;
                FightController.fc.PlayerAttack();

                headSpeed = 3.05f;
                targetHeadSpeed = 9.5f;

                headTargetPosition = new Vector3(headRandomPositions[3].x, headRandomPositions[3].y, headStartPosition.z);

                HealthBarController.hbc.UpdatePlayerHp(FightController.fc.PlayerHp, FightController.fc.MaxPlayerHp);
                GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * 0.45f, "-5", 3.85f, Color.gray);
            }
        }
        if (phase == 5) //spray bullets from head 
        {
            

            // Shakes the camera and sends the head to a random stop from headRandomPositions. The
            // first comes at 2.4 s, then one about every 2.225 s.
            if (attackTimer2 > 1.65f)
            {
                Camera.main.GetComponent<CameraShake>().ShakeCamera(0.1f + Random.Range(-0.1f, 0.1f), 0.15f + Random.Range(-0.1f, 0.1f));

                Vector3 position = headRandomPositions[Random.Range(0, headRandomPositions.Count)];
                headTargetPosition = new Vector3(position.x, position.y, headStartPosition.z);

                headSpeed = 3.05f;
                targetHeadSpeed = 9.5f;
                attackTimer2 -= 2.225f;
            }

            // The timer is spent only once the head is within 0.1 of its target, so a burst waits
            // for the head to arrive. It fires on the first frame after that.
            if (attackTimer3 > 1.69f)
            {
                if (delta.magnitude < 0.1f)
                {
                    for (int a = 0; a < 4; a++)
                    {
                        Vector3 position = explosionTargets[Random.Range(0, explosionTargets.Count)];
                        position.z = head.transform.position.z - 0.5f;

                        // Each bullet starts up to 0.25 away from the head in x and y. It flies
                        // toward a random arena point at a speed between 2.9 and 4.6.
                        Vector3 origin = new Vector3(head.transform.position.x + Random.Range(-0.25f, 0.25f), head.transform.position.y + Random.Range(-0.25f, 0.25f), head.transform.position.z - 0.5f);

                        Vector3 direction = position - origin;
                        direction.Normalize();

                        FightController.fc.CreateBullet(origin, direction * Random.Range(2.9f, 4.6f));
                    }

                    attackTimer3 -= 2.225f;
                }
            }

            if (fightTimer > 18f)
            {
                fightTimer = 0;
                attackTimer = 0;
                attackTimer2 = 0;
                attackTimer3 = 0;
                phase++;

                headTargetPosition = headStartPosition;

                FightController.fc.PlayerHp = 3;
                FightController.fc.EnemyHp -= 9;
                FightController.fc.PlayerAttack();

                HealthBarController.hbc.UpdatePlayerHp(FightController.fc.PlayerHp, FightController.fc.MaxPlayerHp);
                GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * 0.45f, "-10", 3.85f, Color.gray);
            }
        }
        // Speed and target are set again every frame, so no speed ramp happens. The head chases a
        // target that keeps moving.
        if (phase == 6) //spray snake bullets from head 
        {
            headSpeed = 5.05f;
            targetHeadSpeed = 5.05f;

            // A circle around Mid with radius 1.1·LengthX, using LengthX on both axes. It
            // completes one lap about every 6.28 s of allFightTimer.
            headTargetPosition = FightDeltoid.fd.Mid + (Vector3.right * FightDeltoid.fd.LengthX * 1.1f) * Mathf.Sin(allFightTimer) + (Vector3.up * FightDeltoid.fd.LengthX * 1.1f) * Mathf.Cos(allFightTimer);

            // The first pair fires at 1.75 s. Afterwards only 0.255 is subtracted, so pairs follow
            // about every 0.255 s.
            if (attackTimer2 > 1.75f)
            {
                Vector3 origin = new Vector3(head.transform.position.x, head.transform.position.y, head.transform.position.z - 1.5f);

                Vector3 direction = FightDeltoid.fd.Mid-origin;
                direction.Normalize();

                FightController.fc.CreateBullet(origin, direction * 3);

                // The second bullet of each pair is rotated 45 degrees about z from the aim at
                // Mid.
                direction = Quaternion.Euler(0, 0, -45) * direction;

                FightController.fc.CreateBullet(origin, direction * 3);

                attackTimer2 -= 0.255f;
            }

            if (fightTimer > 12f)
            {
                fightTimer = 0;
                attackTimer = 0;
                attackTimer2 = 0;
                attackTimer3 = 0;
                phase++;

                headTargetPosition = headStartPosition;

                FightController.fc.PlayerHp = 3;
                FightController.fc.EnemyHp -= 24;
                FightController.fc.PlayerAttack();

                HealthBarController.hbc.UpdatePlayerHp(FightController.fc.PlayerHp, FightController.fc.MaxPlayerHp);
                GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * 0.45f, "-25", 3.85f, Color.gray);
            }
        }
        if (phase == 7) //spray good snake bullets
        {
            headSpeed = 5.05f;
            targetHeadSpeed = 5.05f;

            // Sways left and right around the head's start point by up to 1.1·LengthX. y and z
            // stay at the start values.
            headTargetPosition = headStartPosition + (Vector3.right * FightDeltoid.fd.LengthX * 1.1f) * Mathf.Sin(allFightTimer);

            if (attackTimer2 > 1.75f)
            {
                Vector3 origin = new Vector3(head.transform.position.x, head.transform.position.y, head.transform.position.z - 1.5f);

                // z is zeroed so the aim, and the ±3° spread built from it, stays in the xy plane.
                Vector3 direction = FightPlayerController.fpc.transform.position - origin;
                direction.z = 0;
                direction.Normalize();

                FightController.fc.CreateBullet(origin, direction * 3);

                direction = Quaternion.Euler(0, 0, -3) * direction;

                FightController.fc.CreateBullet(origin, direction * 3);

                // This rotates +6 from the −3 direction, giving +3. The three bullets therefore
                // fly at −0°, −3° and +3° around the aim at the player.
                direction = Quaternion.Euler(0, 0, 6) * direction;

                FightController.fc.CreateBullet(origin, direction * 3);

                // The first spread fires at 1.75 s, then about every 1.725 s.
                attackTimer2 -= 1.725f;
            }

            // A second stream: a two-waypoint straight shot from above the head, 20 units toward a
            // random target. The first comes at 1.25 s, then one about every 0.55 s.
            if (attackTimer > 1.25f)
            {
                Vector3 target = targets[Random.Range(0, targets.Count)];
                target.z = head.transform.position.z - 2.5f; 

                List<Vector3> targetsLocations = new List<Vector3>();

                Vector3 origin = head.transform.position + Vector3.up;
                origin.z = head.transform.position.z - 2.5f;
                Vector3 direction = target - origin;

                targetsLocations.Add(origin);
                targetsLocations.Add(origin + direction.normalized * 20);

                FightController.fc.CreateTargetsBullet(head.transform.position + Vector3.up * 0.1f, targetsLocations, 2.25f);

                attackTimer -= 0.55f;
            }

            if (fightTimer > 19f)
            {
                fightTimer = 0;
                attackTimer = 0;
                attackTimer2 = 0;
                attackTimer3 = 0;
                phase++;

                headTargetPosition = headStartPosition;

                FightController.fc.PlayerHp = 3;
                FightController.fc.EnemyHp -= 249;
                FightController.fc.PlayerAttack();

                HealthBarController.hbc.UpdatePlayerHp(FightController.fc.PlayerHp, FightController.fc.MaxPlayerHp);
                GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * 0.45f, "-250", 3.85f, Color.gray);
            }
        }
        if (phase == 8) //fade all explosion except one 
        {
            if (attackTimer2 > 2.75f)
            {
                // Picks one safe point and puts warnings on all the others. Vector3 == compares
                // approximately, so any point close to the chosen one is also left clear.
                Vector3 position = explosionTargets[Random.Range(0, explosionTargets.Count)];
                
                for(int a = 0; a < explosionTargets.Count; a++)
                {
                    if(explosionTargets[a] != position)
                        FightController.fc.CreateWarning(explosionTargets[a] + Vector3.back, 1.55f, FightController.fc.ExplosionPrefab);
                }

                // The first wave comes at 2.75 s, then one about every 2.525 s.
                attackTimer2 -= 2.525f;
            }

            if (fightTimer > 18f)
            {
                fightTimer = 0;
                attackTimer = 0;
                attackTimer2 = 0;
                attackTimer3 = 0;
                phase++;

                headTargetPosition = headStartPosition;

                FightController.fc.PlayerHp = 3;
                FightController.fc.EnemyHp -= 500;
                FightController.fc.PlayerAttack();

                // From this transition on, the enemy health bar is updated too, not just the
                // player's.
                HealthBarController.hbc.UpdateEnemyHp(FightController.fc.EnemyHp, FightController.fc.MaxEnemyHp);
                HealthBarController.hbc.UpdatePlayerHp(FightController.fc.PlayerHp, FightController.fc.MaxPlayerHp);
                Camera.main.GetComponent<CameraShake>().ShakeCamera(0.2f + Random.Range(-0.1f, 0.1f), 0.25f + Random.Range(-0.1f, 0.1f));

                GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * 0.45f, "-500", 3.85f, Color.gray);
            }
        }
        if (phase == 9) // battery bullets
        {
            // Fires one bullet that starts 3.5 units left of the player and moves right.
            if (attackTimer2 > 2.75f)
            {
                Vector3 origin = FightPlayerController.fpc.transform.position + Vector3.left * 3.5f;

                FightController.fc.CreateBullet(origin, Vector3.right * 3);

                // Subtracting 8.725 drops the timer to about −5.98. Reaching 2.75 again would take
                // far longer than the 5 s phase, so only one bullet fires.
                attackTimer2 -= 8.725f;
            }

            if (fightTimer > 5f)
            {
                fightTimer = 0;
                attackTimer = 0;
                attackTimer2 = 0;
                attackTimer3 = 0;
                phase++;

                // Sends the head 100 units up and out of view. Update keeps moving it there while
                // the phase stays at 10.
                headTargetPosition = headStartPosition+ Vector3.up * 100;

                FightController.fc.PlayerHp = 3;
                FightController.fc.EnemyHp -= 999;

                HealthBarController.hbc.UpdateEnemyHp(FightController.fc.EnemyHp, FightController.fc.MaxEnemyHp);
                HealthBarController.hbc.UpdatePlayerHp(FightController.fc.PlayerHp, FightController.fc.MaxPlayerHp);
                Camera.main.GetComponent<CameraShake>().ShakeCamera(0.4f + Random.Range(-0.1f, 0.1f), 0.55f + Random.Range(-0.1f, 0.1f));

                GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.7f + Vector3.up * 0.45f, "-999", 3.85f, Color.gray);

                // Sets the player's invulnerability to 100, darkens the view through
                // TargetVisionBlockerAlpha, and calls EndGame by name on GameController after 3.01
                // s.
                FightPlayerController.fpc.invulnerability = 100;

                Camera.main.GetComponent<CameraBehavior>().TargetVisionBlockerAlpha = 1f;
                GameController.gc.Invoke("EndGame", 3.01f);

                // Swaps the boss track for the dummy clip and plays it.
                SoundController.sc.audioSource.clip = SoundController.sc.dummy;
                SoundController.sc.audioSource.Play();
            }
        }
    }
}
