/*
 * Drives the loaded level with simulated button presses. It checks that the gunner walks right,
 * jumps and lands back on the ground, then walks on until EnemyAmountRecord's Amount leaves zero
 * and fires, expecting Amount to be 1.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void GunnerWalksRightJumpsAndShootsAWalkerOfTheWaveFromTheLevel()
    {
        Play.Level();
        // The start x and ground height are read after this half second, so both deltas are
        // measured from that point.
        Host.Run(0.5f);
        EXUSIAI_Move gunner = Play.Named<EXUSIAI_Move>("EXUSIAI");
        float x = gunner.transform.position.x;
        float ground = gunner.transform.position.y;

        Host.Press(GameObject.Find("Right"));
        Host.Run(1);
        // The distance walked in one second must be within 10% of Speed; for example, Speed 5
        // allows 4.5 to 5.5.
        Assert.InRange(gunner.transform.position.x - x, gunner.Speed * 0.9f, gunner.Speed * 1.1f);
        Assert.Equal(1, gunner.transform.localScale.x);
        Assert.True(gunner.GetComponent<Animator>().GetBool("Walking"));
        Host.Release(GameObject.Find("Right"));

        Play.Hold("Jump", 0.02f);
        Host.Run(0.2f);
        Assert.True(gunner.transform.position.y > ground + 0.5f);
        Host.Run(2);
        Assert.True(gunner.isGround);
        Assert.InRange(gunner.transform.position.y, ground - 0.05f, ground + 0.05f);

        EnemyAmount left = Play.Named<EnemyAmount>("EnemyAmountRecord");
        Host.Press(GameObject.Find("Right"));
        // The 500-step cap ends the loop even if Amount stays zero.
        for (int i = 0; i < 500 && left.Amount == 0; i++)
        {
            Host.Step();
        }
        Host.Release(GameObject.Find("Right"));
        Play.Hold("Fire", 1.5f);
        Assert.Equal(1, left.Amount);
    }
}
