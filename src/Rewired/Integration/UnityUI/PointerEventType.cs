/*
 * Distinguishes mouse pointer events from touch pointer events.
 */
namespace Rewired.Integration.UnityUI {

using UnityEngine;
using UnityEngine.EventSystems;

    public enum PointerEventType {
        Mouse = 0,
        Touch = 1,
    }
}
