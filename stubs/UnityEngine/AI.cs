// Stand-in for UnityEngine.AI: a NavMeshAgent walks its transform straight towards its destination at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8f;
        private Vector3 destinationValue;
        public bool hasPath { get; private set; }

        public Vector3 destination
        {
            get => hasPath ? destinationValue : transform.position;
            set => SetDestination(value);
        }

        public float remainingDistance => hasPath ? Vector3.Distance(Flat(transform.position), Flat(destinationValue)) : 0f;

        private static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

        public bool SetDestination(Vector3 target)
        {
            destinationValue = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() => hasPath = false;

        private void Update()
        {
            if (!hasPath) return;
            var pos = transform.position;
            var target = new Vector3(destinationValue.x, pos.y, destinationValue.z);
            var step = speed * Time.deltaTime;
            var next = Vector3.MoveTowards(pos, target, step);
            if ((target - pos).sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(target - pos);
            transform.position = next;
            if (Vector3.Distance(next, target) <= 0.01f) hasPath = false;
        }
    }
}
