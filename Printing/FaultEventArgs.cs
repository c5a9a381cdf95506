/*
 * Event data that carries the exception that made an operation fail.
 */
using System;

namespace DevExpress.Xpf.Printing {
	public class FaultEventArgs : EventArgs {
		public Exception Fault { get; private set; }
		public FaultEventArgs(Exception fault) {
			Fault = fault;
		}
	}
}
