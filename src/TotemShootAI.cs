/*
 * Shooting AI that ignores the player's position and fires in a fixed spin, turning by 360 /
 * shotsInSequence degrees from the right at each aim step.
 */
using UnityEngine;

public class TotemShootAI : EnemyShootAi {

    private int currentShotCount;
    protected override void TakeAim() {
        currentShotCount++;
        // Integer division: 4 shots give 90° steps, but 7 give 51°, which leaves a gap. TakeAim
        // also runs every FixedUpdate, so the counter advances on every physics step as well as on
        // each shot.
        int angle = 360 / shotsInSequence;
        direction = Quaternion.Euler(0, 0, angle * (currentShotCount % shotsInSequence)) * Vector2.right;
    }
}
