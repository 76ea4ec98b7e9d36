/*
 * Builds a fixed level along x into the static World, and lets callers step it and read it back.
 * World is cleared first because every new GameObject registers itself there, so constructing a
 * second Level wipes the first. Checkpoints are made before the sinking ground and the player that
 * refer to them. AddPlayer hangs the model, feet, effects and camera under the body. Run holds one
 * set of inputs over whole frames, and Status reads the result.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the engine's part for one level: builds it left to right with every script wired as a
/// scene would wire it, steps the stand-in's frame loop and reports what each feature shows.
/// </summary>
public class Level
{
    /// <summary>
    /// Run turns a duration into a whole number of frames of this length with Math.Round: 0.5 s
    /// gives 30 frames, 0.01 s gives 1 (0.6 rounded) and 0.005 s gives none.
    /// </summary>
    public const float FrameTime = 1f / 60;

    public PlayerController player;

    public Checkpoint start;

    public Checkpoint checkpoint2;

    public GameObject powerup;

    public GameObject dashHint;

    public GameObject winHint;

    public GameObject sinking;

    public GameObject lava;

    public GameObject mover;

    public GameObject spinner;

    public GameObject cam;

    public Level()
    {
        World.Clear();
        // Boxes are centred on their position, so this one spans x -5 to 20 and y -1 to 0, and its
        // top at y 0 is the floor the player starts on.
        Box("ground", 7.5f, -0.5f, 25, 1, false).AddComponent<Ground>();
        this.start = this.AddCheckpoint("start", 0);
        // The default zoom of 1 would leave the camera where it is; 2 halves its distance.
        Box("camzone", 5, 1.5f, 1, 3, true).AddComponent<CamZone>().zoom = 2;
        this.powerup = Box("powerup", 10, 1, 1, 2, true);
        this.dashHint = Thing("dash hint", 10, 3, null);
        this.powerup.AddComponent<DashPowerup>().hiddenHint = this.dashHint;
        this.powerup.AddComponent<AudioSource>().clip = Clip("powerup");
        this.checkpoint2 = this.AddCheckpoint("checkpoint 2", 15);
        // A trigger over the space above its solid, coloured child, so that it sees the player
        // come in, in the air or on the ground.
        this.sinking = Box("sinking ground", 22, -0.5f, 4, 3, true);
        ((Collider)this.sinking.GetComponent(typeof(Collider))).center = new Vector3(0, 1, 0);
        // This has the trigger's footprint, x 20 to 24, with its top at y 0, so it bridges the gap
        // between the first ground (ending at x 20) and ground 2 (starting at x 24) level with
        // both.
        GameObject platform = Box("sinking platform", 22, -0.5f, 4, 1, false);
        // The trigger object has no Renderer of its own, so the GetComponentInChildren call in
        // Status finds this one and reports its colour.
        platform.AddComponent<Renderer>();
        platform.AddComponent<Ground>();
        platform.transform.parent = this.sinking.transform;
        this.sinking.AddComponent<SinkingGround>().resetCheckpoint = this.checkpoint2;
        this.lava = Box("lava", 22, -5.5f, 4, 2, true);
        this.lava.AddComponent<Lava>();
        Box("ground 2", 34, -0.5f, 20, 1, false).AddComponent<Ground>();
        // The defaults would keep the platform still.
        this.mover = Box("mover", 30, 5, 2, 0.5f, false);
        BackAndForthMover back = this.mover.AddComponent<BackAndForthMover>();
        back.goalOffset = new Vector3(4, 0, 0);
        back.moveSpeed = 2;
        back.pauseLength = 1;
        this.spinner = Box("spinner", 36, 5, 1, 1, false);
        this.spinner.AddComponent<Spinner>();
        GameObject winbox = Box("winbox", 42, 1, 1, 2, true);
        this.winHint = Thing("win hint", 42, 3, null);
        winbox.AddComponent<Winbox>().hiddenHint = this.winHint;
        // This clip and the player's winSound are separate objects with one name, and Status
        // prints only the name, so either one playing shows sound=win.
        winbox.AddComponent<AudioSource>().clip = Clip("win");
        this.AddPlayer();
    }

    private void AddPlayer()
    {
        // The body is centred at y 1 and the controller below is 2 high, so the body spans y 0 to
        // 2 and stands exactly on the ground's top.
        GameObject body = new GameObject("player");
        body.transform.position = new Vector3(0, 1, 0);
        // Nothing here adds the CharacterController and PlayerAnimations fetched below; they must
        // come from this call, which first adds whatever PlayerController's RequireComponent
        // attributes ask for, or the casts yield null and the member accesses throw.
        this.player = body.AddComponent<PlayerController>();
        ((CharacterController)body.GetComponent(typeof(CharacterController))).size = new Vector3(1, 2, 1);
        body.AddComponent<AudioSource>();
        this.player.lastCheckpoint = this.start;
        // The default jumpSpeed of 2 lifts the player less than a tenth of a unit.
        this.player.jumpSpeed = 12;
        this.player.dashSound = Clip("dash");
        this.player.jumpSound = Clip("jump");
        this.player.dieSound = Clip("die");
        this.player.winSound = Clip("win");
        // Thing places each child in world space before parenting, and the parent setter keeps
        // that place, so these y values are world values: the model sits at the body's centre and
        // the feet at its bottom, y 0.
        this.player.playerModel = Thing("model", 0, 1, body);
        Animation anims = this.player.playerModel.AddComponent<Animation>();
        foreach (string clip in new string[] { "run", "idle", "jump" })
        {
            anims.AddClip(new AnimationClip(), clip);
        }
        ((PlayerAnimations)body.GetComponent(typeof(PlayerAnimations))).playerModel = this.player.playerModel;
        this.player.groundDetector = Thing("feet", 0, 0, body).AddComponent<GroundDetector>();
        this.player.deathEffect = Thing("death effect", 0, 1, body);
        this.player.deathEffect.AddComponent<ParticleEmitter>();
        this.player.dashEffect = Thing("dash effect", 0, 1, body);
        this.player.dashEffect.AddComponent<ParticleEmitter>();
        // The camera is made at (0, 3), parented, then moved to (0, 3, -10), so it starts 2 above
        // and 10 behind the body; Status prints that offset as cam=(0.00,2.00,-10.00) until
        // something moves it.
        this.cam = Thing("camera", 0, 3, body);
        body.AddComponent<CamController>().cam = this.cam.AddComponent<Camera>();
        this.cam.transform.position = new Vector3(0, 3, -10);
    }

    private Checkpoint AddCheckpoint(string name, float x)
    {
        Checkpoint checkpoint = Box(name, x, 1, 1, 2, true).AddComponent<Checkpoint>();
        checkpoint.spawnPoint = Thing(name + " spawn", x, 1, checkpoint.gameObject).transform;
        return checkpoint;
    }

    /// <summary>An object with a box collider, 2 deep in z.</summary>
    private static GameObject Box(string name, float x, float y, float width, float height, bool trigger)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        Collider box = g.AddComponent<Collider>();
        box.size = new Vector3(width, height, 2);
        box.isTrigger = trigger;
        return g;
    }

    /// <summary>An object with a renderer, under parent when one is given.</summary>
    private static GameObject Thing(string name, float x, float y, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<Renderer>();
        g.transform.position = new Vector3(x, y, 0);
        if (parent != null)
        {
            g.transform.parent = parent.transform;
        }
        return g;
    }

    private static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }

    /// <summary>Holds the inputs for that long at 60 frames a second; stops early on quit.</summary>
    public void Run(float seconds, float horizontal, float vertical, bool jump, bool dash, bool exit)
    {
        // Every frame of the run sees these same inputs, and they stay set after it returns. A
        // held button counts as down only in its first frame, so Jump held for two seconds is one
        // press, and Jump in two Runs in a row gives no new press in the second.
        Input.SetAxis("Horizontal", horizontal);
        Input.SetAxis("Vertical", vertical);
        Input.SetButton("Jump", jump);
        Input.SetButton("Dash", dash);
        Input.SetButton("Exit", exit);
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Application.quitRequested; i++)
        {
            World.Step(FrameTime);
        }
    }

    public string Status()
    {
        Transform body = this.player.transform;
        Animation anims = (Animation)this.player.playerModel.GetComponent(typeof(Animation));
        string clip = Array.Find(new string[] { "run", "idle", "jump" }, anims.IsPlaying) ?? "none";
        // AudioSource.played is shared by all sources and emptied only by World.Clear, so this is
        // the latest clip from any source, possibly one played during an earlier Run.
        string sound = AudioSource.played.Count > 0 ? AudioSource.played[AudioSource.played.Count - 1].name : "none";
        return $"t={Time.time:0.00} pos={body.position} grounded={this.player.IsGrounded()} canDash={this.player.canDash} " +
            $"checkpoint={this.player.lastCheckpoint.gameObject.name} sound={sound} clip={clip} " +
            $"deathFx={this.player.deathEffect.renderer.enabled} dashFx={this.Emitting(this.player.dashEffect)} " +
            $"cam={this.cam.transform.position - body.position} sinking=y:{this.sinking.transform.position.y:0.00},{((Renderer)this.sinking.GetComponentInChildren(typeof(Renderer))).material.color} " +
            $"mover={this.mover.transform.position} spinner={Heading(this.spinner)}deg model={Heading(this.player.playerModel)}deg powerup={(this.powerup ? "here" : "gone")} " +
            $"hints=dash:{this.dashHint.renderer.enabled},win:{this.winHint.renderer.enabled}";
    }

    /// <summary>Degrees about y from +z, as the model and the spinner face.</summary>
    private static string Heading(GameObject thing)
    {
        // This turns +z by the rotation and takes its angle in the xz plane; adding 360 before the
        // remainder maps atan2's -180..180 onto 0..360, so facing +x prints 90 and facing -x
        // prints 270.
        Vector3 facing = thing.transform.rotation * new Vector3(0, 0, 1);
        return ((Math.Atan2(facing.x, facing.z) * 180 / Math.PI + 360) % 360).ToString("0");
    }

    private bool Emitting(GameObject effect)
    {
        return ((ParticleEmitter)effect.GetComponent(typeof(ParticleEmitter))).emit;
    }
}
