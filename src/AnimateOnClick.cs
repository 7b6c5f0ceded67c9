/*
 * Toggles a named animation between its start and end on each click, playing forward or backward
 * at animationSpeed. Init runs once, from Start or the first click. It picks the first child
 * Animation that holds the clip and puts a ClickTrigger on each child transform named by collider,
 * which calls back into OnClicked. StartMoving works out how long the play will last, Update
 * counts that time down, and SnapToTarget then sets the end pose.
 */
using System.Linq;
using KerbalKonstructs.Core;
using UnityEngine;

namespace WenchangFix
{
    public class AnimateOnClick : StaticModule
    {
        public string collider;
        public string animationName;
        public bool HighlightOnHover = true; // зелений контур при наведенні
        public float animationSpeed = 1f;

        private Animation anim;
        private AnimationState state;
        private bool initialized;
        private bool moving;
        private bool targetForward;
        private float remainingTime;

        void Init()
        {
            if (initialized) return;
            initialized = true;

            anim = gameObject
                .GetComponentsInChildren<Animation>(true)
                .Where(a => a != null && a.GetClip(animationName) != null)
                .FirstOrDefault();

            if (anim != null)
                state = anim[animationName];

            foreach (var tr in gameObject.GetComponentsInChildren<Transform>(true))
            {
                // The check stops a second trigger being added to the same object.
                if (tr.name == collider && tr.gameObject.GetComponent<ClickTrigger>() == null)
                {
                    var trig = tr.gameObject.AddComponent<ClickTrigger>();
                    trig.owner = this;
                }
            }
        }

        void Start() => Init();

        public void OnClicked()
        {
            Init();
            if (state == null) return;
            // A click during motion first jumps to the current end, so the reversed play starts
            // from a full end.
            if (moving) SnapToTarget();

            targetForward = !targetForward;
            StartMoving();
        }

        void StartMoving()
        {
            state.enabled = true;
            state.speed = targetForward ? animationSpeed : -animationSpeed;

            float start = state.normalizedTime;
            float target = targetForward ? 1f : 0f;

            // Remaining run time: for example, a 4 s clip at normalizedTime 0.25, going forward at
            // speed 2, gives (1 − 0.25) × 4 / 2 = 1.5 s.
            remainingTime = Mathf.Abs(target - start) * state.length / animationSpeed;
            moving = true;

            anim.Play(animationName);
        }

        void SnapToTarget()
        {
            state.enabled = false;
            // Sets the exact end time and samples it, so the pose does not depend on how far the
            // clip got.
            state.normalizedTime = targetForward ? 1f : 0f;
            anim.Sample();
            moving = false;
        }

        void Update()
        {
            if (!moving || state == null) return;

            remainingTime -= Time.deltaTime;
            if (remainingTime <= 0f)
                SnapToTarget();
        }

        /// <summary>
        /// A move still pending when the object is re-enabled is finished at once.
        /// </summary>
        void OnEnable()
        {
            if (moving && state != null)
                SnapToTarget();
        }
    }
}
