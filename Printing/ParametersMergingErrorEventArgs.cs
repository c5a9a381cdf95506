/*
 * Event data that carries one exception as Error, set when it is created.
 */
namespace DevExpress.Xpf.Printing {
	using System;

    public class ParametersMergingErrorEventArgs : EventArgs {
        public Exception Error { get; private set; }
        public ParametersMergingErrorEventArgs(Exception error) {
            Error = error;
        }
    }
}
