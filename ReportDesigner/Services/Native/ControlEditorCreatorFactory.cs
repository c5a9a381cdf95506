/*
 * Decides which editor creators apply to a designer control. Each FactoryItem pairs a predicate
 * with a constructor delegate. Create tests every item in array order and builds a new creator for
 * each match. The lambdas capture the field list and change services passed to the constructor,
 * which rejects null for either.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.ReportDesigner.Native;

#endregion

namespace DevExpress.Xpf.ReportDesigner.Services.Native {

    public class ControlEditorCreatorFactory : IControlEditorCreatorFactory {

        private readonly FactoryItem[] creators;

        public ControlEditorCreatorFactory(IFieldListService fieldListService, IChangeService changeService) {
            Guard.ArgumentNotNull(fieldListService, "fieldListService");
            Guard.ArgumentNotNull(changeService, "changeService");
            // The array order is the order of the result. The image check comes first, then the
            // binding check. A control can match both and yield two creators, or match neither and
            // yield an empty list.
            creators = new[] {
                new FactoryItem(obj => DesignProperties.GetIsImageEditable(obj), () => new ReportImageEditorCreator()),
                new FactoryItem(obj => ReportBindingEditorCreator.CheckCanXRBindOnClient(obj, fieldListService), () => new ReportBindingEditorCreator(fieldListService, changeService))
            };
        }

        private class FactoryItem {
            public Predicate<DependencyObject> Check { get; private set; }
            public Func<IReportControlEditorCreator> Create { get; private set; }
            public FactoryItem(Predicate<DependencyObject> check, Func<IReportControlEditorCreator> create) {
                Check = check;
                Create = create;
            }
        }

        #region IControlEditorCreatorFactory Members

        /// <summary>
        /// Never returns null. Creators are built fresh on every call rather than cached, so
        /// callers own the returned instances.
        /// </summary>
        public System.Collections.Generic.IList<IReportControlEditorCreator> Create(FrameworkElement control) {
            List<IReportControlEditorCreator> editors = new List<IReportControlEditorCreator>();
            foreach(FactoryItem item in creators) {
                if(item.Check(control)) {
                    editors.Add(item.Create());
                }
            }
            return editors;
        }

        #endregion
    }
}
