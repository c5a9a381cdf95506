/*
 * Declares a public interface that has no members to implement.
 */
namespace DevExpress.Xpf.Printing.ServiceModel {
	public interface IReportServiceClientFactory {
	}
}
