/*
 * Draws a star rating. A click on star num fills that star and every star before it, clears the
 * rest, and broadcasts num through a static event that any listener may subscribe to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace TalroDor.VSRATE
{
    public class StarsManager : MonoBehaviour
    {
        public delegate void OnNewratingEventHandler(int index);
        public static event OnNewratingEventHandler onNewratingEvent;

        public GameObject[] stars;

        /// <summary>
        /// All stars start fully transparent, which shows no rating before the first click.
        /// </summary>
        private void Awake()
        {
            for (int i = 0; i < stars.Length; i++)
            {
                SetColorAlpha(stars[i], 0f);
            }
        }

        /// <summary>
        /// num is a zero-based star index and must be below stars.Length; with five stars, num 2
        /// makes stars 0 to 2 opaque and stars 3 to 4 transparent.
        /// </summary>
        public void OnClicked(int num)
        {
            for (int i = 0; i <= num; i++)
            {
                SetColorAlpha(stars[i], 1f);
            }


            for (int i = num + 1; i < stars.Length; i++)
            {
                SetColorAlpha(stars[i], 0f);
            }

            if (onNewratingEvent != null)
            {
                onNewratingEvent(num);
            }
        }


        private void SetColorAlpha(GameObject obj, float alpha)
        {
            Color color = obj.GetComponent<Image>().color;
            color.a = alpha;
            obj.GetComponent<Image>().color = color;
        }
    }
}
