using System.Windows;

namespace Example {
	public partial class App : Application {
	}
}
