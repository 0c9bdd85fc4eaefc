// Stand-in for Unity's editor and immediate-mode drawing (Gizmos, GUI, GUIContent): nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    public static class GUI
    {
        // Stand-in only: the text of the last box drawn, for a reader of the run.
        public static string lastBox;
        public static void Box(Rect position, string text) { lastBox = text; }
    }
}
