/*
 * Exposes one static call that passes the activity context to the Java wrapper's static Traking
 * method; the instance constructor does nothing.
 */
using UnityEngine;

namespace Plugin
{
    public class SupersonicWrapper
    {
        static readonly string CLASS = $"{Plugin.PAKAGE}Wrappers.Supersonic.SupersonicWrappers";

        public SupersonicWrapper()
        {
        }

        public static void Traking()
        {
            Debug.Log("SupersonicWrapper::Traking()");
            // The using block disposes the AndroidJavaClass handle once the static call returns.
            using (var unity = new AndroidJavaClass(CLASS))
                unity.CallStatic("Traking", Singleton<Plugin>.Instance.ActivityContext);
        }
    }
}
