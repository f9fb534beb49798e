// Stand-in for the Unity engine (UnityEngine.AI): an agent walks straight toward its destination at
// its speed; the NavMesh is an endless flat floor.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, acceleration = 8f, angularSpeed = 120f, stoppingDistance;
        public bool isStopped, updateRotation = true;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }
        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        internal void Step(float dt)
        {
            velocity = Vector3.zero;
            if (!hasPath || isStopped || !gameObject.activeInHierarchy) return;
            Vector3 to = Flat(destination - transform.position);
            if (to.magnitude <= Mathf.Max(stoppingDistance, 1e-3f)) return;
            // acceleration and angularSpeed are never read: the agent moves at full speed and
            // faces its way at once, where Unity's agent speeds up and turns at those rates.
            Vector3 move = to.magnitude < speed * dt ? to : to.normalized * speed * dt;
            transform.position += move;
            velocity = move / dt;
            if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position;
        public float distance;
        public bool hit;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        public static bool SamplePosition(Vector3 source, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = source, hit = true };
            return true;
        }
        public static bool FindClosestEdge(Vector3 source, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit { position = source, distance = float.PositiveInfinity };
            return false;
        }
    }
}
