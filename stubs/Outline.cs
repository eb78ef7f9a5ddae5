/*
 * Stand-in of cakeslice.Outline, a third-party outline effect (not the effect itself): it draws
 * nothing and keeps whether the outline is shown (enabled and not eraseRenderer).
 */
using UnityEngine;

namespace cakeslice
{
    public class Outline : MonoBehaviour
    {
        public bool eraseRenderer;
    }
}
