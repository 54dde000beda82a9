using UnityEngine;
using UnityEngine.VFX;
using Xunit;

public class MovementTests : CleanWorld
{
    [Fact]
    public void D8_axes_walk_the_mouse_turns_and_tilts_a_fall_returns_and_a_cast_switches_cameras()
    {
        var m = MoreStage.Build();
        Host.Frames(2);
        var c = m.character;
        var walking = c.Find("character").GetComponent<Animator>();
        Transform cam = c.Find("Main Cam"), cast = c.Find("Cast Cam");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // a quarter turn right; the camera tilts down, stops at 45 degrees, then up to -45
        MoreStage.Mouse("Mouse X", 90);
        MoreStage.Near(Vector3.right, c.forward);
        MoreStage.Mouse("Mouse Y", -30);
        Assert.Equal(30, cam.localEulerAngles.x, 2);
        MoreStage.Mouse("Mouse Y", -30);
        Assert.Equal(45, cam.localEulerAngles.x, 2);
        MoreStage.Mouse("Mouse Y", 200);
        Assert.Equal(315, cam.localEulerAngles.x, 2);

        // walking forward on N0 sets the walking flag, stopping clears it
        Host.SetAxis("Vertical", 1);
        Host.Frames(20);
        Assert.True(walking.GetBool("isWalking"));
        Host.SetAxis("Vertical", 0);
        Host.Frame();
        Assert.False(walking.GetBool("isWalking"));
        MoreStage.Near(new Vector3(4, 33, 0), c.position);

        // a crate falling into the background leaves the player be; the player walking off N0 is put back above it
        var crate = RandomStage.Cube("Crate");
        crate.AddComponent<Rigidbody>();
        crate.transform.position = new Vector3(15, 12.5f, 20);
        Host.Run(0.5f);
        Assert.True(crate.transform.position.y < 11.5f);
        MoreStage.Near(new Vector3(4, 33, 0), c.position);
        Host.SetAxis("Vertical", 1);
        Host.Frames(30);
        Host.SetAxis("Vertical", 0);
        Host.Run(4);
        MoreStage.Near(new Vector3(0, 33, 0), c.position);

        // a pull at the arrow to N1: the cast camera while it lasts, the main one after
        Host.Tap(KeyCode.G);
        Assert.True(cast.gameObject.activeSelf);
        Assert.False(cam.gameObject.activeSelf);
        c.Find("character").GetComponent<animationEventHandler>().OnCastAnimationComplete();
        MoreStage.Until(() => cam.gameObject.activeSelf);
        Assert.False(m.Gen(0).itemEnquiry(m.s.nodes[1].transform)[0]);
        Assert.False(cast.gameObject.activeSelf);
        var fx = c.Find("actionPosition/attraction").GetComponent<VisualEffect>();
        Assert.Equal(2, fx.playRate);
        Host.Run(2.5f);                                     // the blend ends and the effects restart
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void D8_third_person_movement_walks_by_the_camera_at_full_speed_and_turns_that_way()
    {
        var cam = new GameObject("Cam");
        cam.transform.rotation = Quaternion.Euler(0, 90, 0);
        var body = new GameObject("Body");
        var move = body.AddComponent<thirdpersonmovement>();
        move.controller = body.AddComponent<CharacterController>();
        move.cam = cam.transform;
        MoreStage.Hold("Vertical", 0.3f, 30);
        MoreStage.Near(new Vector3(3, 0, 0), body.transform.position);
        Assert.Equal(0, Mathf.DeltaAngle(90, body.transform.eulerAngles.y), 0);
        MoreStage.Hold("Horizontal", -1, 30);
        MoreStage.Near(new Vector3(3, 0, 3), body.transform.position);
        Assert.Equal(0, Mathf.DeltaAngle(0, body.transform.eulerAngles.y), 0);
    }
}
