// Stand-in for Unity's rendering side: cameras and their matrices, culling, meshes, renderers and materials; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Matrix4x4 projectionMatrix = Matrix4x4.identity;

        public void ResetWorldToCameraMatrix() { }

        public void ResetProjectionMatrix() { projectionMatrix = Matrix4x4.identity; }
    }

    public static class GL
    {
        public static bool invertCulling;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices, normals;
        public Vector2[] uv;
        public int[] triangles;

        // no bounds are kept
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
    }
}
