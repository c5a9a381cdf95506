/*
 * Contract for showing a highlight of a target element inside a parent element, and for hiding it.
 */
using System.Windows;
namespace DevExpress.Xpf.Printing {
    public interface IHighlightingService {
        void ShowHighlighting(FrameworkElement parent, FrameworkElement target);
        void HideHighlighting();
    }
}
