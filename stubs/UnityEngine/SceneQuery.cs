// No Unity API: lookups for the host when it plays the player, who taps and sees only what stands on the screen.
// Unlike GameObject.Find they make nothing: they find only objects that exist and are active.
using System.Linq;

namespace UnityEngine
{
    public static class SceneQuery
    {
        /// <summary>The active object at a path as GameObject.Find takes it ("Root/Child/..."), or null where none stands.</summary>
        public static GameObject FindActive(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            GameObject found = Engine.objects.FirstOrDefault(g => g.name == parts[0] && g.AtTop && g.activeInHierarchy)
                ?? (parts.Length == 1 ? Engine.objects.FirstOrDefault(g => g.name == parts[0] && g.activeInHierarchy) : null);
            for (int i = 1; found != null && i < parts.Length; i++)
                found = found.transform.children.Select(c => c.gameObject).FirstOrDefault(g => g.name == parts[i] && g.activeInHierarchy);
            return found;
        }

        /// <summary>The parent that stands now (makes none, unlike Transform.parent for an object made on demand).</summary>
        public static Transform ParentOf(Transform t) { return t.parentValue; }

        /// <summary>The active objects at the top of the scene, in the order they were made.</summary>
        public static GameObject[] Roots()
        {
            return Engine.objects.Where(g => g.transform.parentValue == null && g.activeInHierarchy).ToArray();
        }
    }
}
