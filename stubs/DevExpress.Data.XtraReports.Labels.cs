// Stand-in for the outside label product catalogue; the wizard registers it for its label pages, which
// the stand-in wizard does not run.
namespace DevExpress.Data.XtraReports.Labels {
	public interface ILabelProductRepository {
	}
	public class LabelProductRepositoryFactory {
		public ILabelProductRepository Create() {
			return new LabelProductRepository();
		}
		class LabelProductRepository : ILabelProductRepository {
		}
	}
}
