/*
 * Enumerable collection of client parameters that exposes a count and a lookup by path string.
 */
using System.Collections.Generic;
namespace DevExpress.Xpf.Printing {
    public interface IParameterContainer : System.Collections.Generic.IEnumerable<IClientParameter>, System.Collections.IEnumerable {
        int Count { get; }
        IClientParameter this[string path] { get; }
    }
}
