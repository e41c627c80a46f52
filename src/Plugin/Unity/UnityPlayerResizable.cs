/*
 * Sends padding, in dp or px, and a background colour to static methods of a Java class. Each
 * setter stores the four values in static fields before calling Java, so the Padding properties
 * report the last values sent. Assigning those properties directly changes only the stored value
 * and sends nothing to Java.
 */
using UnityEngine;

namespace Plugin.Unity
{
    public class UnityPlayerResizable
	{
        static readonly string CLASS = $"{Plugin.PAKAGE}Unity.UnityPlayerResizable";

        static int dpleft = 0;
        static int dptop = 0;
        static int dpright = 0;
        static int dpbottom = 0;

        public static int PaddingDpLeft { get { return dpleft; } set { dpleft = value; } }
        public static int PaddingDpTop { get { return dptop; } set { dptop = value; } }
        public static int PaddingDpRight { get { return dpright; } set { dpright = value; } }
        public static int PaddingDpBottom { get { return dpbottom; } set { dpbottom = value; } }

        public static void setPaddingDp(int left, int top, int right, int bottom)
        {
            dpleft = left;
            dptop = top;
            dpright = right;
            dpbottom = bottom;
            AndroidJavaClass clazz = new AndroidJavaClass(CLASS);
            clazz.CallStatic("setPaddingDp", left, top, right, bottom);
        }

        static int pxleft = 0;
        static int pxtop = 0;
        static int pxright = 0;
        static int pxbottom = 0;

        public static int PaddingPxLeft { get { return pxleft; } set { pxleft = value; } }
        public static int PaddingPxTop { get { return pxtop; } set { pxtop = value; } }
        public static int PaddingPxRight { get { return pxright; } set { pxright = value; } }
        public static int PaddingPxBottom { get { return pxbottom; } set { pxbottom = value; } }

        public static void setPaddingPx(int left, int top, int right, int bottom)
        {
            pxleft = left;
            pxtop = top;
            pxright = right;
            pxbottom = bottom;
            AndroidJavaClass clazz = new AndroidJavaClass(CLASS);
            clazz.CallStatic("setPaddingPx", left, top, right, bottom);
        }

        public static void setBackgroundColor(Color color)
        {
            // Packs the colour as RGBA bytes with red highest: each 0..1 component is scaled by
            // 255 and truncated, so (1, 0.5, 0, 1) gives 255, 127, 0, 255, that is 0xFF7F00FF.
            uint unityClearColor = ((uint)(color.r * 255.0f) << 24) +
                                   ((uint)(color.g * 255.0f) << 16) +
                                   ((uint)(color.b * 255.0f) << 8) +
                                   (uint)(color.a * 255.0f);

            Debug.Log(unityClearColor);
            AndroidJavaClass clazz = new AndroidJavaClass(CLASS);
            // The unchecked cast keeps the bit pattern, so any red above 127 arrives in Java as a
            // negative int.
            clazz.CallStatic("setBackgroundColor", (int)unityClearColor);
        }
    }
}
