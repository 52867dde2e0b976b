/*
 * Holds collision shape parameters for parts. An abstract base exposes IsSphere so callers can
 * tell the shapes apart before downcasting. One shape is a sphere with a two-element center and a
 * radius, and the other is a capsule with two-element begin and end points and a radius.
 */
namespace RENMETEC
{
    public abstract class PARTS_TREE_COLLISION_PARAMS
    {
        public abstract bool IsSphere();
    }

    public class PARTS_TREE_SPHERE_COLLISION_PARAMS : PARTS_TREE_COLLISION_PARAMS
    {
        public float[] vCenterPos;
        public float fRadius;

        public PARTS_TREE_SPHERE_COLLISION_PARAMS()
        {
            vCenterPos = new float[2];
        }

        public override bool IsSphere()
        {
            return true;
        }
    }

    public class PARTS_TREE_CAPSULE_COLLISION_PARAMS : PARTS_TREE_COLLISION_PARAMS
    {
        public float[] vBeginPos;
        public float[] vEndPos;
        public float fRadius;

        public PARTS_TREE_CAPSULE_COLLISION_PARAMS()
        {
            vBeginPos = new float[2];
            vEndPos = new float[2];
        }

        public override bool IsSphere()
        {
            return false;
        }
    }
}
