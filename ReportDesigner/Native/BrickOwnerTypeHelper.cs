/*
 * Extension methods that sort nullable BrickOwnerType values into containers, meaning bands and
 * reports, and controls, meaning controls and labels.
 */
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.ReportDesigner.Native
{
    public static class BrickOwnerTypeHelper
    {

        /// <summary>
        /// A null value matches neither group, so both methods return false for it.
        /// </summary>
        public static bool IsContainer(this BrickOwnerType? brickOwnerType)
        {
            return brickOwnerType == BrickOwnerType.Band || brickOwnerType == BrickOwnerType.Report;
        }

        public static bool IsControl(this BrickOwnerType? brickOwnerType)
        {
            return brickOwnerType == BrickOwnerType.Control || brickOwnerType == BrickOwnerType.Label;
        }
    }
}
