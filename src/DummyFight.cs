/*
 * Runs the tutorial fight as a phase counter advanced in Update. A single bullet teaches dodging,
 * and its feedback text depends on whether the player was hit. Three sword attacks then spawn one
 * at a time, each after the previous hit lowers FightController.fc.EnemyHp. At zero HP it marks
 * the dummy dead on GameController and finishes the fight.
 */
using UnityEngine;

public class DummyFight : MonoBehaviour
{
    public float fightTimer;
    public int phase = 0;

    void Start()
    {
        SoundController.sc.audioSource.clip = SoundController.sc.dummy;
        SoundController.sc.audioSource.Play();
        GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 3f, "Great!\nWe are now in a fight!\n\nIsn't this exciting?", 7f, Color.white);
    }

    void Update()
    {
        fightTimer += Time.deltaTime;

        if(phase == 0 && fightTimer > 5f)
        {
            // Spawns 3.5 units left of the player and moves right at 2 units per second. It
            // reaches the player's starting spot after about 1.75 seconds.
            FightController.fc.CreateBullet(FightPlayerController.fpc.transform.position + Vector3.left * 3.5f, Vector3.right * 2f);
            phase++;
        }

        // After 5.5 seconds, lower player HP means the bullet hit, so the dodge instructions are
        // shown. The else branch runs only if the player is still unhurt by 8.85 seconds.
        if (phase == 1 && FightController.fc.EnemyHp == 3 && FightController.fc.PlayerHp < 3 && fightTimer > 5f + 0.5f)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 3.5f, "Oops, I forgot to tell you how to\n dodge before I used my attack!\nSorry!\n\nMove using WASD.", 10f, Color.white);
            phase++;
        }
        else if (phase == 1 && FightController.fc.EnemyHp == 3 && FightController.fc.PlayerHp == 3 && fightTimer > 8.85f)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 3f, "Nice dodge! You learn fast!", 7.5f, Color.white);
            phase++;
        }

        // fightTimer keeps running from the start of the fight until here, so the 15.25 seconds is
        // measured from the start. After this, each phase measures from the previous reset.
        if(phase == 2 && fightTimer > 15.25f)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 3f, "Now - to strike back,\nmove over the green sword!\nGo try it!", 10f, Color.white);
            phase++;
            fightTimer = 0;
        }

        if(phase == 3 && fightTimer > 0.5f)
        {
            FightController.fc.CreateAttack(FightDeltoid.fd.Top);
            phase++;
            fightTimer = 0;
        }

        // Waits for the first hit and then 2.25 more seconds. Each later sword spawns only after
        // the previous one has been used.
        if(phase == 4 && fightTimer > 2.25f && FightController.fc.EnemyHp < 3)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 2.5f - Vector3.up * (0.65f), "Nice hit!", 6f, Color.white);
            phase++;
            fightTimer = 0;
        }

        // The HP check always holds here, because phase 4 needed the same condition, so this only
        // delays the next sword by 1.5 seconds.
        if(phase == 5 && fightTimer > 1.5f && FightController.fc.EnemyHp < 3)
        {
            phase++;
            fightTimer = 0;
            FightController.fc.CreateAttack(FightDeltoid.fd.Bot);
        }

        if(phase == 6 && fightTimer > 2.25f && FightController.fc.EnemyHp < 2)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * 1.25f - Vector3.up * (0.25f), "!", 6f, Color.white);
            phase++;
            fightTimer = 0;
            FightController.fc.CreateAttack(FightDeltoid.fd.TopLeft);
        }

        // Ends on HP below 1. Bumping the phase to 8 keeps FinishFight from being called again.
        if (phase == 7 && FightController.fc.EnemyHp < 1)
        {
            GameController.gc.CreateTextAnimation(transform.position + Vector3.left * (1.5f) - Vector3.up * (0.25f), ".", 6f, Color.white);
            phase++;
            GameController.gc.dummyDead = true;
            GameController.gc.nextLoadSong = SoundController.sc.stretchedA;
            GameController.gc.FinishFight();
        }
    }
}
