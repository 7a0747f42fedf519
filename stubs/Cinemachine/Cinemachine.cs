// Stand-in for Cinemachine: a virtual camera is a Behaviour with a priority; the live one is the active camera of highest priority, the latest enabled among equals.
using System.Linq;
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : Behaviour
    {
        public int Priority = 10;
        public Transform Follow;
        public Transform LookAt;
        private static int enables;
        private int enabledAt;

        private void OnEnable() => enabledAt = ++enables;

        public static CinemachineVirtualCamera Live =>
            Object.FindObjectsOfType<CinemachineVirtualCamera>().OrderByDescending(c => c.Priority).ThenByDescending(c => c.enabledAt).FirstOrDefault();
    }
}
