using System;
using System.Threading.Tasks;

namespace DevExpress.Xpf.Printing.ServiceModel {
	/// <summary>
	/// Runs an action once after a fixed delay, on a thread-pool thread.
	/// </summary>
	public class Delayer {
		readonly TimeSpan delay;
		public Delayer(TimeSpan delay) {
			this.delay = delay;
		}
		public void Execute(Action action) {
			Task.Delay(delay).ContinueWith(task => action());
		}
	}
}
