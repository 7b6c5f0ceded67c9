// The host's part: a static set up as the framework does, driven as the engine does.
using UnityEngine;
using WenchangFix;

var root = new GameObject("door");
var anim = root.AddComponent<Animation>();
anim.AddClip(new AnimationClip { length = 2f }, "DoorOpen");
// The state is read once. Frames loops while it stays enabled, so each run of frames lasts until
// AnimateOnClick ends the move.
var state = anim["DoorOpen"];
var col = new GameObject("doorCollider");
col.transform.SetParent(root.transform);
var rim = col.AddComponent<Renderer>().material;
var m = root.AddComponent<AnimateOnClick>();
m.collider = "doorCollider";
m.animationName = "DoorOpen";
m.animationSpeed = 0.5f;
// At 0.25 s per frame, a 2 s clip at speed 0.5 takes 4 s, or 16 frames.
Time.deltaTime = 0.25f;

// Start comes first because the tests show it adds the ClickTrigger to the collider, which
// receives the mouse messages below.
Send(root, "Start");
Send(col, "OnMouseEnter");
Send(col, "OnMouseDown");
Frames();
Send(col, "OnMouseDown");
Frames();
Send(col, "OnMouseExit");

void Send(GameObject o, string message)
{
    o.SendMessage(message);
    Show(message);
}

void Frames()
{
    float t = 0;
    for (; state.enabled; t += Time.deltaTime)
        root.SendMessage("Update");
    Show($"Update for {t} s");
}

void Show(string step) => System.Console.WriteLine(
    $"{step}: rim {rim.GetColor("_RimColor")}, speed {state.speed}, enabled {state.enabled}, normalizedTime {state.normalizedTime}");
