// Stand-in for Unity's physics (Collider and its kinds, Collision, RaycastHit, Physics).
// Physics is not simulated: queries find nothing; trigger/collision messages come only from game code or tests.

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return new Collider[0];
        }
    }
}
