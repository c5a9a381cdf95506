using System;
using System.Collections.Generic;
using System.Threading;

namespace DevExpress.Xpf.ReportDesigner.Native {
	/// <summary>
	/// Runs queued actions in order once no load is pending. Loads complete on any thread, so all
	/// work is done under one lock. Their requests go out one at a time, each after the previous
	/// one completed, and outside the lock.
	/// </summary>
	public class ActionExecutor {
		readonly Queue<Action> actions = new Queue<Action>();
		readonly HashSet<object> pendingLoads = new HashSet<object>();
		readonly Queue<Action> requests = new Queue<Action>();
		bool requestInFlight;
		public void AddAction(Action action) {
			Invoke(() => {
				actions.Enqueue(action);
				Execute();
			});
		}
		/// <summary>
		/// Called within Invoke: the load is pending from now, and its request is sent in turn.
		/// </summary>
		internal void BeginLoad(object load, Action send) {
			pendingLoads.Add(load);
			requests.Enqueue(send);
		}
		/// <summary>
		/// Completes a load begun here; a load this executor did not begin is ignored.
		/// </summary>
		internal void EndLoad(object load, Action complete) {
			Invoke(() => {
				if(!pendingLoads.Remove(load))
					return;
				requestInFlight = false;
				complete();
				Execute();
			});
		}
		internal void Invoke(Action action) {
			lock(actions)
				action();
			if(Monitor.IsEntered(actions))
				return;
			Action send;
			lock(actions) {
				if(requestInFlight || requests.Count == 0)
					return;
				requestInFlight = true;
				send = requests.Dequeue();
			}
			send();
		}
		void Execute() {
			while(pendingLoads.Count == 0 && actions.Count > 0)
				actions.Dequeue()();
		}
	}
}
