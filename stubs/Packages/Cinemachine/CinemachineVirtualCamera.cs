// Stand-in for the Cinemachine package's CinemachineVirtualCamera (a plain component; enabled is its flag).
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour { }
}
