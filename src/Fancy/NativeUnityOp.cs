/*
 * Declares an empty MonoBehaviour in the Fancy namespace, with no members.
 */
using UnityEngine;

namespace Fancy
{
    public class NativeUnityOp : MonoBehaviour
    {
    }
}
