/*
 * Drives the player through whole frames with held keys and checks its rigid body, transform,
 * sprite, dash slider and time scale. Each test starts from Play.Load. After that first frame the
 * scene runs at 1000 frames per second, so Engine.Run(0.2f) is about 200 frames of 1 ms each. Run
 * counts unscaled seconds, which keeps the lengths fixed while the time scale changes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Looked up on each access, so it finds the body of whichever scene was loaded last.
    /// </summary>
    private static Rigidbody2D Body => Play.Get<Rigidbody2D>("Player");

    [Fact]
    public void RunTurnsThePlayerAndItsKatanaThenSlowsToAStop()
    {
        Play.Load();
        Engine.Run(0.2f, KeyCode.A);
        // Facing left sets localScale.x to -1 on the player and on the katana, and it puts the
        // katana 0.8 to the player's left.
        Assert.Equal(-10, Body.linearVelocity.x);
        Assert.Equal(-1, Body.transform.localScale.x);
        Assert.Equal(-1, GameObject.Find("Katana").transform.localScale.x);
        Assert.Equal(Body.transform.position.x - 0.8f, GameObject.Find("Katana").transform.position.x, 3);

        Engine.Run(0.2f);
        // Ground slowing, traced: -10 to -9 in 0.2 s is 5 units per second.
        Assert.Equal(-9, Body.linearVelocity.x, 2);  // on the ground
        Engine.Frame(KeyCode.Space);
        Engine.Run(0.1f);
        // Air slowing is gentler: about 0.2 over the 0.1 s jump, near 2 units per second.
        Assert.Equal(-8.8f, Body.linearVelocity.x, 1);  // in the air
    }

    [Fact]
    public void JumpThenOneDoubleJumpUntilThePlayerLands()
    {
        Play.Load();
        Engine.Frame(KeyCode.Space);
        // A jump sets the vertical velocity to 5 outright rather than adding to it.
        Assert.Equal(5, Body.linearVelocity.y);
        Engine.Run(0.3f);
        Engine.Frame(KeyCode.Space);
        Assert.Equal(5, Body.linearVelocity.y);
        Engine.Run(0.3f);
        Engine.Frame(KeyCode.Space);
        Assert.True(Body.linearVelocity.y < 4);  // no third jump
        // Two seconds is enough to fall back to the ground at y 0 and stop.
        Engine.Run(2);
        Assert.Equal(0, Body.transform.position.y, 2);
        Assert.Equal(0, Body.linearVelocity.y);

        Engine.Frame(KeyCode.Space);
        Engine.Run(0.3f);
        Play.Get<PlayerMovement>("Player").enableDoubleJump = false;
        Engine.Frame(KeyCode.Space);
        Assert.True(Body.linearVelocity.y < 4);
        Play.Get<PlayerMovement>("Player").enableDoubleJump = true;  // landing gave the double jump back
        // This frame lets Space go, so the next frame's Space is a new press and not a held key.
        Engine.Frame();
        Engine.Frame(KeyCode.Space);
        Assert.Equal(5, Body.linearVelocity.y, 1);

        Engine.Run(2);
        Engine.Frame(KeyCode.Space);
        Engine.Run(0.15f);
        Engine.Frame(KeyCode.Space);
        Engine.Run(0.15f);
        Engine.Frame(KeyCode.Space);
        Assert.True(Body.linearVelocity.y < 4);  // a quick second press is the double jump, not a second ground jump
    }

    [Fact]
    public void WallSlideAndWallJump()
    {
        Play.Load();
        Engine.Frame(KeyCode.Space);
        Engine.Run(0.6f, KeyCode.A);
        // The wall stops the player at x -5, and sliding down it holds the fall at -2.
        Assert.Equal(-5, Body.transform.position.x, 2);
        Assert.Equal(-2, Body.linearVelocity.y);
        Engine.Frame(KeyCode.A, KeyCode.Space);
        Assert.Equal(5, Body.linearVelocity.y);
        Engine.Run(0.1f, KeyCode.A);
        Assert.Equal(6.8f, Body.linearVelocity.x, 1);  // away from the wall; holding toward it is paused: momentum slows at the air rate
    }

    [Fact]
    public void DashCoversItsDistanceTowardTheKeysThenCoolsDownOnTheSlider()
    {
        Play.Load();
        Slider slider = Play.Get<Slider>("Dash Cooldown");
        Engine.Run(0.1f, KeyCode.Mouse1, KeyCode.W);
        Engine.Run(0.02f, KeyCode.W);
        Engine.Run(0.01f, KeyCode.Mouse1, KeyCode.D);  // a press while dashing is ignored
        Assert.Equal(new Vector2(0, 25), Body.linearVelocity);
        Engine.Run(0.1f);
        Assert.Equal(5, Body.transform.position.y, 1);
        // Worked number: 0.1 + 0.02 + 0.01 + 0.1 = 0.23 s since the dash, and the slider shows
        // exactly that.
        Assert.Equal(0.23f, slider.value, 2);

        Engine.Run(0.5f, KeyCode.Mouse1, KeyCode.W, KeyCode.D);  // still cooling down: no dash
        Assert.Equal(1, slider.maxValue);
        Assert.Equal(0.73f, slider.value, 2);
        Engine.Run(0.3f);
        // 0.73 + 0.3 would pass 1, but the value rests at the slider's maxValue of 1.
        Assert.Equal(1, slider.value);

        Engine.Run(0.01f, KeyCode.Mouse1, KeyCode.W, KeyCode.D);
        Assert.Equal(new Vector2(21.5f, 12.5f), Body.linearVelocity);
        // This waits out the cooldown of the diagonal dash before the keyless one.
        Engine.Run(1.1f);
        Engine.Run(0.01f, KeyCode.Mouse1);
        Assert.Equal(new Vector2(25, 0), Body.linearVelocity);  // no keys: toward where the player faces
    }

    [Fact]
    public void ScanSlowsTimeForItsCooldownInUnscaledSeconds()
    {
        Play.Load();
        string logs = Play.Logs(() =>
        {
            Engine.Run(0.1f, KeyCode.Q);
            Assert.Equal(0.2f, Time.timeScale);
            // Worked number: 1.25 unscaled seconds at scale 0.2 move Time.time by only about 0.25.
            // The scan ends between 1.25 and 1.35 unscaled seconds.
            Engine.Run(1.15f);
            Assert.Equal(0.2f, Time.timeScale);
            Engine.Run(0.1f);
        });
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Started scan\nEnded scan\n", logs);
    }

    [Fact]
    public void SpriteFlipsByTheBodysVelocity()
    {
        Play.Load();
        SpriteRenderer sprite = Play.Get<SpriteRenderer>("Player");
        Engine.Run(0.05f, KeyCode.A);
        // flipX follows the sign of the body's velocity, so the 0.05 s with D held is enough to
        // turn it back.
        Assert.True(sprite.flipX);
        Engine.Run(0.05f, KeyCode.D);
        Assert.False(sprite.flipX);
    }
}
