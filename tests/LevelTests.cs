/*
 * Drives a Level through timed stretches of held input and checks the player's position,
 * animation, facing and sounds, plus the pickups, hazards, moving parts and camera. xUnit builds a
 * new LevelTests, and so a new Level, for each test. Successive Hold calls go on from where the
 * last one stopped, so their order sets where the player is. Distances follow from a walking speed
 * of 5 units a second: t seconds at full horizontal input move the player 5t along x.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each feature through the example's level, driven by input and the frame loop.</summary>
public class LevelTests
{
    /// <summary>
    /// Not readonly, so a test can swap in a new Level partway through and start again.
    /// </summary>
    private Level level = new Level();

    /// <summary>
    /// Holds the given inputs for the duration; the last Run argument, exit, stays false here.
    /// </summary>
    private void Hold(float seconds, float horizontal = 0, float vertical = 0, bool jump = false, bool dash = false)
    {
        this.level.Run(seconds, horizontal, vertical, jump, dash, false);
    }

    private Vector3 Position
    {
        get { return this.level.player.transform.position; }
    }

    private static int Played(string clip)
    {
        return AudioSource.played.Count(c => c.name == clip);
    }

    private string Clip()
    {
        Animation anims = (Animation)this.level.player.playerModel.GetComponent(typeof(Animation));
        // Returns the first of run, idle or jump that is playing; First throws if none is, which
        // fails the test.
        return new[] { "run", "idle", "jump" }.First(anims.IsPlaying);
    }

    private Vector3 Facing()
    {
        // Rotates the model's forward vector, so x of 1 means it faces +x and -1 means it faces
        // -x.
        return this.level.player.playerModel.transform.rotation * new Vector3(0, 0, 1);
    }

    private bool Shown(GameObject hint)
    {
        return hint.renderer.enabled;
    }

    /// <summary>
    /// Clearing isTrigger makes the object collide rather than trigger, so a test can check the
    /// collision path as well as the touch path.
    /// </summary>
    private void Solid(Component c)
    {
        ((Collider)c.GetComponent(typeof(Collider))).isTrigger = false;
    }

    [Fact]
    public void WalkMovesAlongXAtMovementSpeedWithRunThenIdle()
    {
        this.Hold(1, horizontal: 1);
        // One second at 5 units a second gives x 5.
        Assert.Equal(5, this.Position.x, 0.01);
        Assert.Equal(0, this.Position.z);
        Assert.Equal("run", this.Clip());
        Assert.Equal(1, this.Facing().x, 0.01);
        this.Hold(0.1f);
        Assert.Equal("idle", this.Clip());
        this.Hold(1, horizontal: -1);
        Assert.Equal(-1, this.Facing().x, 0.01);
    }

    [Fact]
    public void JumpRisesWithSoundThenLands()
    {
        this.Hold(0.1f);
        // The jump starts after a short grounded hold.
        this.Hold(0.3f, jump: true);
        Assert.True(this.Position.y > 2.3f);
        Assert.Equal("jump", this.Clip());
        Assert.Equal(1, Played("jump"));
        this.Hold(1.5f);
        Assert.Equal(1, this.Position.y, 0.05);
        Assert.Equal("idle", this.Clip());
    }

    [Fact]
    public void JumpSoundAtMostOnceIn0_2sWhileUpIsHeld()
    {
        this.Hold(0.1f);
        this.Hold(0.3f, vertical: 1);
        Assert.Equal(1, Played("jump"));
    }

    [Fact]
    public void PowerupGrantsDashShowsHintAndGoesASecondLater()
    {
        this.Hold(2, horizontal: 1);
        Assert.True(this.level.player.canDash);
        Assert.True(this.Shown(this.level.dashHint));
        Assert.Equal(1, Played("powerup"));
        Assert.True(this.level.powerup);
        this.Hold(1);
        Assert.False(this.level.powerup);
    }

    [Fact]
    public void DashMovesTenfoldInTheLastWalkDirection()
    {
        this.Hold(2, horizontal: 1);
        this.Hold(0.1f);
        this.Hold(0.1f, dash: true);
        // Two seconds of walking reach x 10; a dash at ten times 5 units a second for 0.1 s adds
        // 5, giving 15.
        Assert.Equal(15, this.Position.x, 0.05);
        Assert.Equal(1, Played("dash"));
        Assert.True(((ParticleEmitter)this.level.player.dashEffect.GetComponent(typeof(ParticleEmitter))).emit);
    }

    [Fact]
    public void DashNeedsThePowerupWhichCountsOnlyOnce()
    {
        this.Hold(0.1f, dash: true);
        Assert.Equal(0, this.Position.x, 0.01);
        Assert.Equal(0, Played("dash"));
        // The pickup happens during this walk; clearing canDash and walking back over the spot
        // checks that it does not grant dash again.
        this.Hold(1.9f, horizontal: 1);
        this.level.player.canDash = false;
        this.Hold(0.4f, horizontal: -1);
        this.Hold(0.4f, horizontal: 1);
        Assert.False(this.level.player.canDash);
        Assert.Equal(1, Played("powerup"));
    }

    [Fact]
    public void CheckpointIsTakenOnTouch()
    {
        // 3.2 s at 5 units a second reaches x 16.
        this.Hold(3.2f, horizontal: 1);
        Assert.Same(this.level.checkpoint2, this.level.player.lastCheckpoint);
    }

    [Fact]
    public void LavaKillsStopsInputThenRespawnsAndResetsTheSinkingGround()
    {
        this.Hold(4.2f, horizontal: 1);
        this.Hold(9.2f);
        Assert.Equal("die", AudioSource.played.Last().name);
        Assert.True(this.Shown(this.level.player.deathEffect));
        Vector3 dead = this.Position;
        // Input held while dead must leave the player where it died.
        this.Hold(0.5f, horizontal: 1);
        Assert.Equal(dead, this.Position);
        this.Hold(1.5f);
        // Respawns at checkpoint2, which was taken on the walk in.
        Assert.Equal(new Vector3(15, 1, 0), this.Position);
        Assert.False(this.Shown(this.level.player.deathEffect));
        Assert.Equal(-0.5f, this.level.sinking.transform.position.y);
        Assert.Equal(new Color(1, 1, 1, 1), ((Renderer)this.level.sinking.GetComponentInChildren(typeof(Renderer))).material.color);
    }

    [Fact]
    public void SolidCheckpointAndLavaWorkThroughCollisions()
    {
        this.Solid(this.level.checkpoint2);
        this.Hold(3.2f, horizontal: 1);
        Assert.Same(this.level.checkpoint2, this.level.player.lastCheckpoint);
        this.level = new Level();
        this.Solid(this.level.lava.transform);
        this.Hold(4.2f, horizontal: 1);
        this.Hold(9.2f);
        Assert.Equal("die", AudioSource.played.Last().name);
    }

    [Fact]
    public void SinkingGroundEnteredInTheAirWaitsForTheLandingThenSinksToSinkAmount()
    {
        this.Hold(3.6f, horizontal: 1);
        this.Hold(0.5f, horizontal: 1, jump: true);
        // While the player is still in the air the ground stays at its start height.
        Assert.Equal(-0.5f, this.level.sinking.transform.position.y);
        this.Hold(0.5f, horizontal: 1);
        Assert.True(this.level.sinking.transform.position.y < -0.5f);
        Assert.Equal(new Color(0, 0, 0, 0), ((Renderer)this.level.sinking.GetComponentInChildren(typeof(Renderer))).material.color);
        this.Hold(0.5f, horizontal: 1, jump: true);
        this.Hold(12);
        Assert.True(this.Position.x > 24);
        // The ground ends 5 below its -0.5 start.
        Assert.Equal(-5.5f, this.level.sinking.transform.position.y, 0.01);
    }

    [Fact]
    public void MoverGoesToGoalOffsetPausesAndComesBack()
    {
        this.Hold(2.01f);
        // Reaches x 34 about 2 s in, holds there for about a second, then heads back toward x 32.
        Assert.Equal(34, this.level.mover.transform.position.x, 0.01);
        this.Hold(0.99f);
        Assert.Equal(34, this.level.mover.transform.position.x, 0.01);
        this.Hold(1);
        Assert.Equal(32, this.level.mover.transform.position.x, 0.1);
    }

    [Fact]
    public void SpinnerTurnsRotVectorDegreesASecond()
    {
        // Turning forward onto +x in a quarter second is 90 degrees, so the test expects 360
        // degrees a second.
        this.Hold(0.25f);
        Vector3 facing = this.level.spinner.transform.rotation * new Vector3(0, 0, 1);
        Assert.Equal(1, facing.x, 0.01);
    }

    [Fact]
    public void CameraKeepsItsOffsetThenEasesIntoTheZone()
    {
        this.Hold(0.5f, horizontal: 1);
        // The camera sits 2 up and 10 back while outside the zone.
        Assert.Equal(new Vector3(0, 2, -10), this.level.cam.transform.position - this.Position);
        this.Hold(1, horizontal: 1);
        // Partway through easing, the offset lies between the start and the target.
        Assert.InRange((this.level.cam.transform.position - this.Position).z, -9, -6);
        this.Hold(3.5f, horizontal: 1);
        Assert.Equal(-5, (this.level.cam.transform.position - this.Position).z, 0.1);
    }

    [Fact]
    public void WinShowsHintStopsInputAndSendsThePlayerToTheFirstCheckpoint()
    {
        this.Hold(8.3f, horizontal: 1, vertical: 1);
        Assert.Equal("win", AudioSource.played.Last().name);
        // Two win sounds are expected in this run, and the last one played is a win.
        Assert.Equal(2, Played("win"));
        Assert.True(this.Shown(this.level.winHint));
        Vector3 won = this.Position;
        this.Hold(2.8f, horizontal: 1);
        Assert.Equal(won, this.Position);
        // 3 s after the win the player is back at the start checkpoint.
        this.Hold(0.2f);
        Assert.Equal(new Vector3(0, 1, 0), this.Position);
        Assert.Same(this.level.start, this.level.player.lastCheckpoint);
        this.Hold(2);
        Assert.False(this.Shown(this.level.winHint));
    }

    [Fact]
    public void ExitQuits()
    {
        this.level.Run(1, 0, 0, false, false, true);
        Assert.True(Application.quitRequested);
        // Time barely advances, so Run stops as soon as exit is requested.
        Assert.True(Time.time < 0.1f);
    }
}
