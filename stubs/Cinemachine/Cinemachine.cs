// Stand-in for Cinemachine: a virtual camera is a Behaviour with a priority; the live one is the active camera of highest priority.
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Behaviour
    {
        public int Priority = 10;
        public Transform Follow;
        public Transform LookAt;

        public static CinemachineVirtualCamera Live =>
            Object.FindObjectsOfType<CinemachineVirtualCamera>().OrderByDescending(c => c.Priority).FirstOrDefault();
    }
}
