/*
 * Sits on the object named by the owner's collider field. It sends mouse clicks to the owner and,
 * while HighlightOnHover is on, sets a green rim on hover and clears it on exit.
 */
using UnityEngine;

namespace WenchangFix
{
    public class ClickTrigger : MonoBehaviour
    {
        public AnimateOnClick owner;

        /// <summary>Вмикаємо rim-хайлайт, якщо HighlightOnHover == true</summary>
        void OnMouseEnter()
        {
            // якщо owner не задано або keep-off – нічого не робимо
            if (owner == null || owner.HighlightOnHover == false)
                return;

            var rend = GetComponent<Renderer>();
            if (rend != null)
            {
                // Using Renderer.material gives this renderer its own material copy, so other
                // objects sharing the material keep their look.
                rend.material.SetFloat("_RimFalloff", 2.5f);
                rend.material.SetColor("_RimColor", Color.green);
            }
        }

        /// <summary>Прибираємо rim-хайлайт, якщо HighlightOnHover == true</summary>
        void OnMouseExit()
        {
            // якщо rim вмикався – вимикаємо
            if (owner == null || owner.HighlightOnHover == false)
                return;

            var rend = GetComponent<Renderer>();
            if (rend != null)
            {
                rend.material.SetFloat("_RimFalloff", 2.5f);
                rend.material.SetColor("_RimColor", Color.clear);
            }
        }

        void OnMouseDown()
        {
            // A trigger with no owner ignores clicks.
            if (owner != null)
                owner.OnClicked();
        }
    }
}
