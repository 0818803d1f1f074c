// Part of the stand-in for the Unity engine (not the engine): a NavMeshAgent without a navigation
// mesh; it moves straight toward its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        bool has;
        Vector3 dest;
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination { get { return has ? dest : transform.position; } set { dest = value; has = true; } }
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        public void Stop() { isStopped = true; }
        public void Stop(bool stopUpdates) { isStopped = true; }
        public void Resume() { isStopped = false; }
        void Update() { if (has && !isStopped) transform.position = Vector3.MoveTowards(transform.position, dest, speed * Time.deltaTime); }
    }
}
