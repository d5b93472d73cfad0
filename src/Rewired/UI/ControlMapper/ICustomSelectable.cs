using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Rewired.UI.ControlMapper {
    /// <summary>
    /// Interface for a UI that is selectable and can provide access to some more control over Selectables.
    /// Does not work with normal Selectables because we need full control.
    /// </summary>
    public interface ICustomSelectable : ICancelHandler {

        // Events

        event UnityAction CancelEvent;

        // Properties

        Sprite disabledHighlightedSprite { get; set; }
        /// <summary>
        /// Used when the element is both disabled and highlighted.
        /// </summary>
        Color disabledHighlightedColor { get; set; }
        string disabledHighlightedTrigger { get; set; }
        /// <summary>
        /// The autoNav flags pick which directions automatic navigation may move in.
        /// </summary>
        bool autoNavUp { get; set; }
        bool autoNavDown { get; set; }
        bool autoNavLeft { get; set; }
        bool autoNavRight { get; set; }
    }
}
