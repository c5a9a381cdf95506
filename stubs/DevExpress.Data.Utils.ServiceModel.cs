// Stand-in for the outside library's WCF client base types: a factory that builds a channel for an
// endpoint with its binding and wraps it in a client, and a client base that ends each call and
// raises its completed event with the result or the error the channel threw. Aborting a factory-made
// client cancels its calls in flight; its later calls go through a new channel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;

namespace DevExpress.Data.Utils.ServiceModel {
	public class ScalarOperationCompletedEventArgs<T> : AsyncCompletedEventArgs {
		readonly T result;
		public ScalarOperationCompletedEventArgs(T result, Exception error, bool cancelled, object userState)
			: base(error, cancelled, userState) {
			this.result = result;
		}
		public T Result { get { return result; } }
	}
	public abstract class ServiceClientBase {
		readonly IChannel channel;
		/// <summary>
		/// The context the client was made in (the UI thread's, in an application): completed events
		/// are raised there, not on the channel's callback thread.
		/// </summary>
		readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;
		protected ServiceClientBase(IChannel channel) {
			this.channel = channel;
		}
		protected IChannel Channel { get { return channel; } }
		/// <summary>
		/// Aborts the channel. On a channel made by a ServiceClientFactory this cancels the calls in
		/// flight, and later calls go through a new channel.
		/// </summary>
		protected void Abort() {
			channel.Abort();
		}
		protected void CloseAsync() {
			channel.BeginClose(ar => {
				try {
					channel.EndClose(ar);
				} catch(CommunicationException) {
					channel.Abort();
				} catch(TimeoutException) {
					channel.Abort();
				}
			}, null);
		}
		protected void EndScalarOperation<T>(IAsyncResult ar, Func<IAsyncResult, T> endOperation, EventHandler<ScalarOperationCompletedEventArgs<T>> completed) {
			T result = default(T);
			Exception error = null;
			bool cancelled = false;
			try {
				result = endOperation(ar);
			} catch(OperationCanceledException) {
				cancelled = true;
			} catch(Exception e) {
				error = e;
			}
			if(completed == null)
				return;
			var args = new ScalarOperationCompletedEventArgs<T>(result, error, cancelled, ar.AsyncState);
			if(synchronizationContext != null)
				synchronizationContext.Post(state => completed(this, args), null);
			else
				completed(this, args);
		}
		protected void EndVoidOperation(IAsyncResult ar, Action<IAsyncResult> endOperation, EventHandler<AsyncCompletedEventArgs> completed) {
			EndScalarOperation<object>(ar, x => {
				endOperation(x);
				return null;
			}, (sender, e) => {
				if(completed != null)
					completed(sender, e);
			});
		}
	}
	public abstract class ServiceClientFactory<TClient, TChannel> {
		/// <summary>
		/// The size of the messages the client receives; the export operation also uploads documents
		/// in chunks of this size (MaxBufferSize).
		/// </summary>
		public const int MaxMessageSize = 1024 * 1024;
		readonly Binding binding;
		protected ServiceClientFactory() {
			binding = new BasicHttpBinding {
				MaxBufferSize = MaxMessageSize,
				MaxReceivedMessageSize = MaxMessageSize,
				ReaderQuotas = XmlDictionaryReaderQuotas.Max
			};
		}
		public Binding Binding { get { return binding; } }
		public TClient Create(EndpointAddress remoteAddress) {
			AbortableChannel<TChannel> channel = new AbortableChannel<TChannel>(() => new ChannelFactory<TChannel>(binding, remoteAddress).CreateChannel());
			return CreateClient((TChannel)channel.GetTransparentProxy());
		}
		protected abstract TClient CreateClient(TChannel channel);
	}
	/// <summary>
	/// A channel whose Abort cancels the calls in flight (their End throws OperationCanceledException)
	/// and replaces the WCF channel with a new one (of a new channel factory: an aborted channel may
	/// take its factory down). An End called from its call's callback goes to the channel that began
	/// the call.
	/// </summary>
	sealed class AbortableChannel<TChannel> : RealProxy, IRemotingTypeInfo {
		readonly object syncRoot = new object();
		readonly Func<TChannel> createChannel;
		readonly Dictionary<IAsyncResult, KeyValuePair<object, int>> calls = new Dictionary<IAsyncResult, KeyValuePair<object, int>>();
		object channel;
		int generation;
		public AbortableChannel(Func<TChannel> createChannel)
			: base(typeof(TChannel)) {
			this.createChannel = createChannel;
			channel = createChannel();
		}
		public string TypeName { get; set; }
		public bool CanCastTo(Type fromType, object o) {
			return fromType.IsAssignableFrom(typeof(TChannel)) || fromType.IsInstanceOfType(channel);
		}
		public override IMessage Invoke(IMessage message) {
			IMethodCallMessage call = (IMethodCallMessage)message;
			object[] args = call.Args;
			try {
				return new ReturnMessage(Invoke(call.MethodBase, args), args, args.Length, call.LogicalCallContext, call);
			} catch(TargetInvocationException e) {
				return new ReturnMessage(e.InnerException, call);
			} catch(OperationCanceledException e) {
				return new ReturnMessage(e, call);
			}
		}
		object Invoke(MethodBase method, object[] args) {
			if(method.Name == "Abort" && args.Length == 0) {
				object aborted;
				lock(syncRoot) {
					aborted = channel;
					generation++;
					channel = createChannel();
				}
				((ICommunicationObject)aborted).Abort();
				return null;
			}
			IAsyncResult ar = args.Length == 1 ? args[0] as IAsyncResult : null;
			if(method.Name.StartsWith("End") && ar != null) {
				KeyValuePair<object, int> begun;
				lock(syncRoot) {
					if(!calls.TryGetValue(ar, out begun))
						begun = new KeyValuePair<object, int>(channel, generation);
					calls.Remove(ar);
				}
				bool cancelled = begun.Value != generation;
				try {
					object result = method.Invoke(begun.Key, args);
					if(cancelled)
						throw new OperationCanceledException();
					return result;
				} catch(TargetInvocationException) when(cancelled) {
					throw new OperationCanceledException();
				}
			}
			object target;
			int callGeneration;
			lock(syncRoot) {
				target = channel;
				callGeneration = generation;
			}
			if(!method.Name.StartsWith("Begin") || args.Length < 2)
				return method.Invoke(target, args);
			AsyncCallback callback = (AsyncCallback)args[args.Length - 2];
			args[args.Length - 2] = new AsyncCallback(begunAr => {
				lock(syncRoot)
					calls[begunAr] = new KeyValuePair<object, int>(target, callGeneration);
				if(callback != null)
					callback(begunAr);
			});
			return method.Invoke(target, args);
		}
	}
}
