/*
 * Tests drive AnimateOnClick through the stub engine, where the root holds an Animation without
 * the clip and the child collider holds the one with it. xUnit builds a fresh instance per test,
 * so each starts with new objects and resets the shared Time.deltaTime. Start, clicks, frames and
 * hover are sent as the engine would, and the asserts read the clip's state and the collider's rim
 * colour.
 */
using UnityEngine;
using WenchangFix;
using Xunit;

public class AnimateOnClickTests
{
    readonly AnimateOnClick m;
    readonly AnimationState state;
    readonly Material rim;
    readonly GameObject col = new GameObject("doorCollider");

    // The clip sits in a child's Animation, after one that lacks it.
    public AnimateOnClickTests()
    {
        var root = new GameObject("door");
        root.AddComponent<Animation>();
        col.transform.SetParent(root.transform);
        rim = col.AddComponent<Renderer>().material;
        var anim = col.AddComponent<Animation>();
        anim.AddClip(new AnimationClip { length = 2f }, "DoorOpen");
        state = anim["DoorOpen"];
        m = root.AddComponent<AnimateOnClick>();
        m.collider = "doorCollider";
        m.animationName = "DoorOpen";
        m.animationSpeed = 0.5f;
        // With clip length 2 and speed 0.5, one move lasts 2 / 0.5 = 4 s, which is 8 frames of 0.5
        // s.
        Time.deltaTime = 0.5f;
    }

    void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            m.gameObject.SendMessage("Update");
    }

    [Fact]
    public void StartPutsOneOwnedTriggerOnTheCollider()
    {
        // A click before Start is allowed. After Start, exactly one ClickTrigger must exist across
        // root and child, owned by m.
        m.OnClicked();
        m.gameObject.SendMessage("Start");
        m.OnClicked();
        var trig = Assert.Single(m.gameObject.GetComponentsInChildren<ClickTrigger>(true));
        Assert.Same(m, trig.owner);
        Assert.True(state.enabled);
    }

    [Fact]
    public void ClickPlaysForwardAndAClickWhileMovingFinishesThenReverses()
    {
        m.gameObject.SendMessage("Start");
        col.SendMessage("OnMouseDown");
        Assert.Equal(0.5f, state.speed);
        // A second click while moving jumps to the end (normalizedTime 1) and flips speed to -0.5.
        col.SendMessage("OnMouseDown");
        Assert.Equal(1f, state.normalizedTime);
        Assert.Equal(-0.5f, state.speed);
    }

    [Fact]
    public void ClickWithAMissingClipDoesNothing()
    {
        m.animationName = "Missing";
        m.OnClicked();
        Assert.False(state.enabled);
    }

    [Fact]
    public void MotionEndsAfterLengthOverSpeedOrOnEnable()
    {
        m.OnClicked();
        // 7 frames are 3.5 s, still short of the 4 s move, so the 8th frame ends it at
        // normalizedTime 1.
        Frames(7);
        Assert.True(state.enabled);
        Frames(1);
        Assert.False(state.enabled);
        Assert.Equal(1f, state.normalizedTime);
        m.OnClicked();
        // The reverse move runs from 1 back to 0 in the same 8 frames.
        Frames(8);
        Assert.Equal(0f, state.normalizedTime);
        m.OnClicked();
        m.gameObject.SendMessage("OnEnable");
        Assert.Equal(1f, state.normalizedTime);
    }

    [Fact]
    public void HoverLightsTheRimOnlyWithHighlightOnHover()
    {
        m.gameObject.SendMessage("Start");
        col.SendMessage("OnMouseEnter");
        Assert.Equal(Color.green, rim.GetColor("_RimColor"));
        col.SendMessage("OnMouseExit");
        Assert.Equal(Color.clear, rim.GetColor("_RimColor"));
        // With HighlightOnHover off, enter does not light the rim, and exit leaves a colour set
        // elsewhere in place.
        m.HighlightOnHover = false;
        col.SendMessage("OnMouseEnter");
        Assert.Equal(Color.clear, rim.GetColor("_RimColor"));
        rim.SetColor("_RimColor", Color.green);
        col.SendMessage("OnMouseExit");
        Assert.Equal(Color.green, rim.GetColor("_RimColor"));
    }
}
