// Stand-in for the Unity engine: UnityEngine.UI (Text with its measured size, Image, Button, InputField, ScrollRect, GridLayoutGroup).
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Only two of the nine anchors that Unity's TextAnchor defines exist here.
    /// </summary>
    public enum TextAnchor
    {
        MiddleLeft,
        MiddleCenter
    }

    public class Text : MonoBehaviour
    {
        private string neiRong = "";
        public Color color = Color.white;
        /// <summary>
        /// This stub starts Text at MiddleLeft and fontSize 30, while Unity's Text starts at
        /// UpperLeft and size 14.
        /// </summary>
        public TextAnchor alignment;
        public int fontSize = 30;

        public string text
        {
            get { return neiRong; }
            set { neiRong = value ?? ""; }
        }

        /// <summary>
        /// Width of the longest line: about fontSize for a wide (CJK) character, half of it for
        /// any other; rich-text tags are not counted.
        /// </summary>
        public float preferredWidth
        {
            get
            {
                float widest = 0;
                foreach (string line in Lines())
                {
                    float width = 0;
                    foreach (char c in line)
                    {
                        width += CharWidth(c);
                    }
                    if (width > widest)
                    {
                        widest = width;
                    }
                }
                return widest;
            }
        }

        /// <summary>
        /// Lines after wrapping to the width of this object's rect (when it has one), times
        /// fontSize * 1.2.
        /// </summary>
        public float preferredHeight
        {
            get
            {
                RectTransform rect = transform as RectTransform;
                float limit = rect == null ? 0 : rect.sizeDelta.x;
                int count = 0;
                foreach (string line in Lines())
                {
                    count++;
                    if (limit <= 0)
                    {
                        continue;
                    }
                    float width = 0;
                    foreach (char c in line)
                    {
                        float w = CharWidth(c);
                        if (width > 0 && width + w > limit)
                        {
                            count++;
                            width = 0;
                        }
                        width += w;
                    }
                }
                return count * fontSize * 1.2f;
            }
        }

        private List<string> Lines()
        {
            StringBuilder plain = new StringBuilder(neiRong.Length);
            int i = 0;
            while (i < neiRong.Length)
            {
                if (neiRong[i] == '<')
                {
                    int end = neiRong.IndexOf('>', i + 1);
                    if (end > 0)
                    {
                        i = end + 1;
                        continue;
                    }
                }
                if (neiRong[i] != '\r')
                {
                    plain.Append(neiRong[i]);
                }
                i++;
            }
            return new List<string>(plain.ToString().Split('\n'));
        }

        private float CharWidth(char c)
        {
            bool isWide = (c >= 0x1100 && c <= 0x115F) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3)
                || (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) || (c >= 0xFFE0 && c <= 0xFFE6);
            return isWide ? fontSize : fontSize / 2f;
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        private ButtonClickedEvent clickedEvent = new ButtonClickedEvent();

        /// <summary>
        /// The setter keeps the very event object given, so two buttons can share one.
        /// </summary>
        public ButtonClickedEvent onClick
        {
            get { return clickedEvent; }
            set { clickedEvent = value; }
        }

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class InputField : MonoBehaviour
    {
        private string neiRong = "";

        public string text
        {
            get { return neiRong; }
            set { neiRong = value ?? ""; }
        }
    }

    /// <summary>
    /// This stub has an empty body, so nothing scrolls or clamps content as Unity's ScrollRect
    /// does.
    /// </summary>
    public class ScrollRect : MonoBehaviour
    {
    }

    /// <summary>
    /// This stub only holds the sizes and never positions any child, while Unity's GridLayoutGroup
    /// lays its children out in cells.
    /// </summary>
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }
}
