// Part of the stand-in for the Unity engine (not the engine): colliders as spheres for Raycast,
// collision records the host delivers (OnCollisionEnter / OnTriggerEnter), and a flat terrain.
using System;

namespace UnityEngine
{
    public class Collider : Behaviour { public bool isTrigger; public float radius = 0.5f; }
    public struct ContactPoint { public Vector3 point; }
    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public ContactPoint[] contacts = new ContactPoint[0];
        public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
    }
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
    public static class Physics
    {
        // Nearest enabled collider of an active object on the ray; like Unity, a collider holding
        // the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default(RaycastHit);
            var d = direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            bool found = false; float best = maxDistance;
            foreach (var g in Host.objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (var c in g.comps)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    var oc = origin - col.transform.position;
                    float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - col.radius * col.radius, disc = b * b - cc;
                    if (cc <= 0 || disc < 0) continue;
                    float t = -b - (float)Math.Sqrt(disc);
                    if (t < 0 || t > best) continue;
                    best = t; found = true;
                    hitInfo = new RaycastHit { collider = col, point = origin + d * t, distance = t };
                }
            }
            return found;
        }
    }
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain;
        public float SampleHeight(Vector3 worldPosition) { return transform.position.y; }
        void OnEnable() { activeTerrain = this; }
        void OnDisable() { if (ReferenceEquals(activeTerrain, this)) activeTerrain = null; }
    }
}
