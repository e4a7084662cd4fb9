/*
 * Hosts model objects under string ids for a script-facing proxy, passes property sets and method
 * calls to them, and relays the changes they report back. CreateInstance and DestroyInstance keep
 * a case-insensitive id-to-model table and a hash-code-to-id table; the second table lets change
 * notifications from a model be tagged with its id. SetPropertyValue and InvokeMethod deserialize
 * byte payloads and reach the subclass hooks through Execute, which polls up to 10 s for a model
 * that is not yet created. Reported changes are cached and then either drained by PullingChanges
 * or, in callback mode, pushed to a registered callback by a self-rescheduling timer. Disposal
 * cancels pending waits, stops the timer and disposes the models.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ElleLix.Diagnostics;
using ElleLix.Visualization.Graphics.MAContractsLib;

namespace ElleLix.Visualization.Graphics.ModelProxyLibrary
{
	/// <summary>
	/// Subclasses supply the model through OnCreateModelInstance and handle OnSetPropertyValue and
	/// OnInvokeMethod, which throw NotImplementedException here, and report changes by calling
	/// OnPushPropertyChange or OnPushEventChange.
	/// </summary>
	public abstract class ModelProxyServiceBase<TModelServer> : DisposeBase, IModelProxy, IDisposable where TModelServer : IDisposable
	{
		#region Inherited Members

		/// <summary>
		/// isSupportCallback picks the delivery mode: false means changes wait in the cache for
		/// PullingChanges, and true means a timer pushes them to the callback set through
		/// OnSetCallbackInstance.
		/// </summary>
		protected ModelProxyServiceBase(bool isSupportCallback)
		{
			cancellationToken = new CancellationTokenSource();
			// Ids are compared ignoring case, so "Model1" and "model1" name the same model.
			models = new Dictionary<string, TModelServer>(StringComparer.CurrentCultureIgnoreCase);
			modelIdMapping = new Dictionary<int, string>();
			// This is keyed by model id and property name, so each model keeps its own values.
			latestPropertyValues = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
			changedItems = new List<ModelChangeItem>();
			this.isSupportCallback = isSupportCallback;
		}

		protected override void DisposeManaged()
		{
			try
			{
				// Cancelling comes first so that Execute calls still polling for a model, or
				// background runs not yet started, stop before the tables below are cleared and
				// set to null.
				cancellationToken.Cancel();
				cancellationToken.Dispose();
			}
			catch
			{
				// Do nothing.
			}

			lock (callbackTimerLock)
			{
				if (callbackTimer != null)
				{
					// The timer is stopped under its lock, so a running timer callback that takes
					// the lock afterwards sees null and does not reschedule.
					callbackTimer.Change(Timeout.Infinite, Timeout.Infinite);
					callbackTimer.Dispose();
					callbackTimer = null;
				}
			}

			lock (modelsLock)
			{
				if (models != null)
				{
					foreach (string modelID in models.Keys)
					{
						TModelServer model = models[modelID];
						model.Dispose();
					}
					models.Clear();
					models = null;
					modelIdMapping.Clear();
					modelIdMapping = null;
				}
			}

			lock (changeArrayLock)
			{
				if (changedItems != null)
				{
					changedItems.Clear();
				}
			}

			lock (propertyValueLock)
			{
				if (latestPropertyValues != null)
				{
					latestPropertyValues.Clear();
				}
			}

			base.DisposeManaged();
		}

		public bool IsSupportCallback => isSupportCallback;

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns false only on a type mismatch or a failing constructor; the instance is built
		/// outside modelsLock, so other calls can proceed while it is constructed.
		/// </summary>
		public virtual bool CreateInstance(string modelId, string typeName, params object[] parameters)
		{
			string curTypeName = typeof(TModelServer).Name;
			if (!OnCheckTypeMatch(typeName))
			{
				Logger.LogInfo(() => "[ModelProxyServer] Type mismatched. Current type: " + curTypeName + " parameter type: " + typeName);
				return false;
			}

			object instance = null;
			try
			{
				// A failed construction returns false and leaves any existing model under this id
				// in place.
				instance = OnCreateModelInstance(parameters);
			}
			catch (Exception ex)
			{
				// Catch the exception because all exceptions will be thrown to the script side.
				ex.LogToSmc();
				return false;
			}

			lock (modelsLock)
			{
				// An existing model under the same id is disposed and replaced, and it is removed
				// even if its Dispose throws.
				if ((models != null) && (models.ContainsKey(modelId)))
				{
					Logger.LogInfo(() => "[ModelProxyServer] Model existed. Current type: " + curTypeName + " parameter model id: " + modelId);
					try
					{
						models[modelId].Dispose();
					}
					catch (Exception ex)
					{
						ex.LogToSmc();
					}
					finally
					{
						models.Remove(modelId);
					}
				}
				// A null instance still returns true, leaving no model under the id.
				if (instance != null)
				{
					TModelServer model = (TModelServer)instance;
					models.Add(modelId, model);
					// The hash code of the model becomes the key that OnPushChangedItem uses to
					// find the id of a model reporting a change.
					modelIdMapping.Add(model.GetHashCode(), modelId);
				}
				Logger.LogTrace(() => "[ModelProxyServer] Type: " + typeof(TModelServer).Name + " Model with id: " + modelId + " has been created.");
			}
			return true;
		}

		public virtual void DestroyInstance(string modelId)
		{
			// Each hook and Dispose runs in its own try block, so a failure in one still lets the
			// rest run and the entry is always removed.
			lock (modelsLock)
			{
				if (!models.ContainsKey(modelId))
				{
					Logger.LogInfo(() => "[ModelProxyServer] Model does NOT existed when destroy model instance. Model id: " + modelId);
					return;
				}

				TModelServer model = models[modelId];
				// The hash code is read before the model is disposed and hooks run, then used to
				// drop the reverse mapping.
				int modelServerCode = model.GetHashCode();
				try
				{
					OnBeforeDispose(modelId, model);
				}
				catch (Exception ex)
				{
					ex.LogToSmc();
				}
				try
				{
					model.Dispose();
				}
				catch (Exception ex)
				{
					ex.LogToSmc();
				}
				try
				{
					OnAfterDispose(modelId, model);
				}
				catch (Exception ex)
				{
					ex.LogToSmc();
				}
				models.Remove(modelId);
				if (modelIdMapping.ContainsKey(modelServerCode))
				{
					modelIdMapping.Remove(modelServerCode);
				}
				Logger.LogTrace(
					() => "[ModelProxyServer] Type: " + typeof(TModelServer).Name + " Model with id: " + modelId + " has been removed.");
			}
		}

		/// <summary>
		/// The value is stored as the latest known value before it reaches the model, so when the
		/// model reports the same value back, OnPushPropertyChange does not push it as a change.
		/// </summary>
		public virtual void SetPropertyValue(string modelId, string propertyName, object propertyValue)
		{
			object actualValue = (propertyValue as byte[]).DeserializeBytes();
			string key = GetPropertyKey(modelId, propertyName);
			lock (propertyValueLock)
			{
				if (!latestPropertyValues.ContainsKey(key))
				{
					latestPropertyValues.Add(key, actualValue);
				}
				else
				{
					latestPropertyValues[key] = actualValue;
				}
			}

			// This path can run asynchronously: if the model is not yet created, Execute returns
			// at once and a background task waits for it.
			Execute(modelId, (TModelServer model) => { OnSetPropertyValue(model, propertyName, actualValue); });
		}

		/// <summary>
		/// parameters[0] is expected to hold a serialized object[]; if it does not deserialize to
		/// an array, the raw parameters are passed on.
		/// </summary>
		public virtual object InvokeMethod(string modelId, string methodName, params object[] parameters)
		{
			object[] actualParameters = parameters;
			if ((parameters.Length > 0) && (parameters[0] != null))
			{
				var deserializedParameters = (parameters[0] as byte[]).DeserializeBytes() as object[];
				if (deserializedParameters != null)
				{
					actualParameters = deserializedParameters;
				}
			}

			Task<object> asyncTask;
			// Unlike SetPropertyValue, this call blocks, polling up to 10 s for the model, and
			// returns the serialized null default if it never appears or the hook throws.
			return Execute(modelId, (TModelServer model) => { return OnInvokeMethod(model, methodName, actualParameters); },
				null, out asyncTask).SerializeBytes();
		}

		/// <summary>
		/// In callback mode this always returns a serialized empty array, because the timer owns
		/// the cache there.
		/// </summary>
		public virtual byte[] PullingChanges()
		{
			ModelChangeItem[] items = new ModelChangeItem[0];
			if (!isSupportCallback)
			{
				lock (changeArrayLock)
				{
					if (changedItems != null)
					{
						items = changedItems.ToArray();
						changedItems.Clear();
					}
				}
			}
			return items.SerializeBytes();
		}

		public virtual void Initialize()
		{
		}

		/// <summary>
		/// Terminate and disposal are the same action, so the proxy cannot be reused after it.
		/// </summary>
		public virtual void Terminate()
		{
			Dispose();
		}

        #endregion

		#region Protected Members

		protected virtual bool OnCheckTypeMatch(string typeName)
		{
			return true;
		}

		protected virtual TModelServer OnCreateModelInstance(params object[] parameters)
		{
			throw new NotImplementedException();
		}

		protected virtual void OnBeforeDispose(string modelId, TModelServer model)
		{
		}

		protected virtual void OnAfterDispose(string modelId, TModelServer model)
		{
		}

		protected virtual void OnSetPropertyValue(TModelServer model, string propertyName, object propertyValue)
		{
			throw new NotImplementedException();
		}

		protected virtual object OnInvokeMethod(TModelServer model, string methodName, params object[] parameters)
		{
			throw new NotImplementedException();
		}

		protected void OnSetCallbackInstance(IModelProxyCallback callback)
		{
			lock (callbackLock)
			{
				this.callback = callback;
			}
		}

		/// <summary>
		/// Changes are deduplicated against the latest known value. For example, after
		/// SetPropertyValue("m1", "Color", red), a report of Color = red pushes nothing, while a
		/// report of blue stores blue and pushes it.
		/// </summary>
		protected void OnPushPropertyChange(TModelServer model, string name, object value)
		{
			if (String.IsNullOrEmpty(name))
			{
				return;
			}

			string modelId = null;
			lock (modelsLock)
			{
				// Models with no registered id, such as destroyed ones, are ignored.
				if ((model == null) || (modelIdMapping == null) || !modelIdMapping.TryGetValue(model.GetHashCode(), out modelId))
				{
					return;
				}
			}
			string key = GetPropertyKey(modelId, name);

			bool isValueChanged = false;
			lock (propertyValueLock)
			{
				if (latestPropertyValues.ContainsKey(key))
				{
					isValueChanged = !Equals(value, latestPropertyValues[key]);
					if (isValueChanged)
					{
						latestPropertyValues[key] = value;
					}
				}
				else
				{
					isValueChanged = true;
					latestPropertyValues.Add(key, value);
				}
			}
			if (isValueChanged)
			{
				OnPushChangedItem(model, ModelChangeType.CHANGE_PROPERTYCHANGE, name, value);
			}
		}

		/// <summary>
		/// Events are never deduplicated; every call with a name produces an item.
		/// </summary>
		protected void OnPushEventChange(TModelServer model, string name, object value)
		{
			if (String.IsNullOrEmpty(name))
			{
				return;
			}
			OnPushChangedItem(model, ModelChangeType.CHANGE_ONEVENT, name, value);
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// The id is looked up under modelsLock so it matches the tables at that moment; any
		/// exception, such as one from a null model, is logged and the item dropped.
		/// </summary>
		private void OnPushChangedItem(TModelServer model, ModelChangeType changeType, string name, object value)
		{
			ModelChangeItem item = null;
			lock (modelsLock)
			{
				try
				{
					int modelServerCode = model.GetHashCode();
					if (modelIdMapping.ContainsKey(modelServerCode))
					{
						var modelId = modelIdMapping[modelServerCode];
						item = new ModelChangeItem(modelId, changeType, name, value);
					}
				}
				catch (Exception ex)
				{
					ex.LogToSmc();
				}
			}

			if (item != null)
			{
				PushChangedItemsToCacheOrCallback(item);
			}
		}

		/// <summary>
		/// Model notifications come here with pushbackViaCallback false, so the item is always
		/// cached first; only the timer passes true, with a null item, to flush the cache to the
		/// callback.
		/// </summary>
		private bool PushChangedItemsToCacheOrCallback(ModelChangeItem item, bool pushbackViaCallback = false)
		{
			if (isSupportCallback && pushbackViaCallback)
			{
				IModelProxyCallback currentCallback = null;
				lock (callbackLock)
				{
					currentCallback = callback;
				}
				// When a push is refused (no callback, too soon or busy), the item is cached and
				// the timer request is repeated. Inside a timer run this request returns at once,
				// and the run reschedules itself.
				if (!PushChangedItemToCallback(currentCallback, item))
				{
					PushChangedItemToCache(item);
					SetCallbackTimer();
					return false;
				}
			}
			else if (item != null)
			{
				PushChangedItemToCache(item);
				if (isSupportCallback)
				{
					SetCallbackTimer();
				}
			}
			return true;
		}

		private void PushChangedItemToCache(ModelChangeItem item)
		{
			if (item == null)
			{
				return;
			}

			lock (changeArrayLock)
			{
				if (changedItems != null)
				{
					changedItems.Add(item);
				}
			}
		}

		/// <summary>
		/// Sends the cached items plus the given item as one serialized array, then removes from
		/// the cache only the items that were sent.
		/// </summary>
		private bool PushChangedItemToCallback(IModelProxyCallback callback, ModelChangeItem item)
		{
			if (callback == null)
			{
				return false;
			}

			lock (callbackLatestTimeLock)
			{
				// Pushes are throttled to at most one per 500 ms; an early attempt returns false
				// and is retried by the timer.
				if ((DateTime.Now.Subtract(latestCallbackTime).TotalMilliseconds < MinimumPushbackInterval))
				{
					return false;
				}
			}

			bool isSuccess = false;
			// A zero wait means a concurrent pusher makes this call return false at once instead
			// of blocking.
			if (Monitor.TryEnter(callbackExecutionLock, 0))
			{
				try
				{
					// Monitor is reentrant, so this flag stops a nested push if the callback
					// reports a change on the same thread.
					if (!isPushingBack)
					{
						isPushingBack = true;
						List<ModelChangeItem> items = new List<ModelChangeItem>();
						int count = 0;
						lock (changeArrayLock)
						{
							items.AddRange(changedItems);
							count = changedItems.Count;
						}
						if (item != null)
						{
							items.Add(item);
						}

						DateTime beforePush = DateTime.Now;
						byte[] bytes = items.ToArray().SerializeBytes();
						Logger.LogTrace(() => "[ModelProxyServer] Serialize changed items took: " + DateTime.Now.Subtract(beforePush).TotalMilliseconds + " millisecond(s).");

						beforePush = DateTime.Now;
						callback.OnPushChangedItems(bytes);
						Logger.LogTrace(() => "[ModelProxyServer] Push back changed items bytes took: " + DateTime.Now.Subtract(beforePush).TotalMilliseconds + " millisecond(s).");

						lock (changeArrayLock)
						{
							// Items added during the push stay cached. For example, with 3 items
							// sent and 2 more added meanwhile, Count is 5 and only the first 3 are
							// removed; Math.Min guards a cache that was cleared in between.
							if ((count > 0) && (changedItems.Count > 0))
							{
								changedItems.RemoveRange(0, Math.Min(count, changedItems.Count));
							}
						}

						lock (callbackLatestTimeLock)
						{
							latestCallbackTime = DateTime.Now;
						}
						isSuccess = true;
						isPushingBack = false;
					}
				}
				catch (Exception ex)
				{
					isPushingBack = false;
					ex.LogToSmc();
				}
				finally
				{
					Monitor.Exit(callbackExecutionLock);
				}
			}
			else
			{
				return false;
			}
			return isSuccess;
		}

		/// <summary>
		/// Starts or re-arms the timer unless a timer run is already in progress or disposal has
		/// begun.
		/// </summary>
		private void SetCallbackTimer()
		{
			// The request waits for the lock, so a timer run that is just stopping cannot miss an
			// item cached after its last look at the cache.
			if (Monitor.TryEnter(callbackTimerLock, Timeout.Infinite))
			{
				if (isCallbackTimerExecuting || IsStartDisposing)
				{
					Monitor.Exit(callbackTimerLock);
					return;
				}

				if (callbackTimer == null)
				{
					// The timer is one-shot, due at once with no period; each run decides whether
					// to reschedule itself.
					callbackTimer = new Timer(_ =>
					{
						bool stopTimer = false;
						try
						{
							stopTimer = PushChangedItemsToCacheOrCallback(null, true);
							if (stopTimer)
							{
								lock (changeArrayLock)
								{
									if (changedItems.Count > 0)
									{
										stopTimer = false;
									}
								}
							}
						}
						catch (Exception ex)
						{
							ex.LogToSmc();
						}

						// The cache is checked again under callbackTimerLock because
						// SetCallbackTimer skipped re-arming while the flag was set; this check
						// catches items cached after the push.
						lock (callbackTimerLock)
						{
							if (callbackTimer != null)
							{
								lock (changeArrayLock)
								{
									if (changedItems.Count > 0)
									{
										stopTimer = false;
									}
								}
								if (stopTimer)
								{
									callbackTimer.Change(Timeout.Infinite, Timeout.Infinite);
									isCallbackTimerExecuting = false;
								}
								else
								{
									// The run stops only when the push succeeded and the cache is
									// empty; otherwise it runs again after 500 ms.
									callbackTimer.Change(MinimumPushbackInterval, Timeout.Infinite);
								}
							}
						}
					}, null, 0, Timeout.Infinite);
				}
				else
				{
					callbackTimer.Change(0, Timeout.Infinite);
				}
				isCallbackTimerExecuting = true;
				Monitor.Exit(callbackTimerLock);
			}
		}

		private void Execute(string modelId, Action<TModelServer> action, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
		{
			Execute(modelId, (TModelServer model) =>
			{
				action(model);
				return true;
			}, callerName);
		}

		/// <summary>
		/// Logs failure directly for a synchronous run, or through a continuation when the work
		/// moved to a background task.
		/// </summary>
		private bool Execute(string modelId, Func<TModelServer, bool> func, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
		{
			Task<bool> asyncTask;
			bool isSuccess = Execute(modelId, func, false, out asyncTask, true, callerName);
			if (!isSuccess && asyncTask == null)
			{
				Logger.LogInfo(() => "[ModelProxyServer] Model id: " + modelId + " execute method \"" + callerName + "\" fail.");
			}
			else if (asyncTask != null)
			{
				asyncTask.ContinueWith(t =>
				{
					if (!t.IsGood() || !t.GetResult())
					{
						Logger.LogInfo(() => "[ModelProxyServer] [Async Done] Model id: " + modelId + " execute method \"" + callerName + "\" fail.");
					}
				});
			}
			return isSuccess;
		}

		/// <summary>
		/// Returns defaultValue when the model never appears, func is null, disposal has begun, or
		/// func throws; exceptions from func are logged with the caller name.
		/// </summary>
		private TResult Execute<TResult>(string modelId, Func<TModelServer, TResult> func, TResult defaultValue, out Task<TResult> asyncTask, bool canExecuteAsync = false, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
		{
			asyncTask = null;
			try
			{
				// Will in async mode if and only if the model doesn't initialized status.
				if (canExecuteAsync)
				{
					lock (modelsLock)
					{
						if (!models.ContainsKey(modelId))
						{
							try
							{
								Task<TResult> asyncTaskNew = null;
								// The background run calls this method again with async disabled,
								// so it polls for the model while this call returns defaultValue
								// at once.
								asyncTask = Task.Run(() => { return Execute(modelId, func, defaultValue, out asyncTaskNew, false, callerName); }, cancellationToken.Token);
								return defaultValue;
							}
							catch
							{
								// Do nothing.
							}
						}
					}
				}

				TModelServer model = IsModelCreatedAndGetModel(modelId);
				if ((model == null) || (func == null) || IsStartDisposing)
				{
					return defaultValue;
				}
				try
				{
					return func(model);
				}
				catch (Exception ex)
				{
					ex.LogToSmc(callerName);
				}
			}
			catch (TimeoutException)
			{
				Logger.LogInfo(() => "[ModelProxyServer] Model does NOT existed when executing method: " + callerName + ". Model id: " + modelId);
				return defaultValue;
			}
			return defaultValue;
		}

		/// <summary>
		/// The length prefix keeps keys apart when ids contain colons. For example, ("ab", "c:d")
		/// gives "2:ab:c:d" and ("ab:c", "d") gives "4:ab:c:d"; a null id gives "0::" plus the
		/// name.
		/// </summary>
		private static string GetPropertyKey(string modelId, string propertyName)
		{
			return (modelId ?? String.Empty).Length + ":" + modelId + ":" + propertyName;
		}

		/// <summary>
		/// Polls every 50 ms for up to 10 s and throws TimeoutException on timeout or cancellation,
		/// which Execute reports as a missing model.
		/// </summary>
		private TModelServer IsModelCreatedAndGetModel(string modelId)
		{
			DateTime beforeWait = DateTime.Now;
			while (DateTime.Now.Subtract(beforeWait).TotalMilliseconds <= ModelExistedRetryTimeout)
			{
				try
				{
					if (cancellationToken.IsCancellationRequested)
					{
						throw new TimeoutException();
					}
				}
				catch
				{
					// Any exception from checking the token is turned into TimeoutException, so
					// Execute handles it as a missing model.
					throw new TimeoutException(); // Trick
				}

				lock (modelsLock)
				{
					if (models.ContainsKey(modelId))
					{
						return models[modelId];
					}
				}
				Thread.Sleep(50);
			}
			throw new TimeoutException();
		}

		/// <summary>
		/// Minimum gap between callback pushes, in milliseconds, and the delay before the timer
		/// tries again.
		/// </summary>
		private const int MinimumPushbackInterval = 500;
		/// <summary>
		/// How long Execute waits for a model to be created, in milliseconds.
		/// </summary>
		private const int ModelExistedRetryTimeout = 10 * 1000;
		
		/// <summary>
		/// Maps the hash code of each registered model to its id; entries are added and removed
		/// together with models.
		/// </summary>
		private Dictionary<int, string> modelIdMapping;
		private Dictionary<string, TModelServer> models;
		private Dictionary<string, object> latestPropertyValues;
		private List<ModelChangeItem> changedItems;

		private object modelsLock = new object();
		private object changeArrayLock = new object();
		private object propertyValueLock = new object();

		private IModelProxyCallback callback = null;
		private bool isSupportCallback;

		private Timer callbackTimer;
		private object callbackLock = new object();
		private object callbackExecutionLock = new object();
		/// <summary>
		/// True from the moment the timer is armed until a run finds nothing left to push.
		/// </summary>
		private bool isCallbackTimerExecuting;
		private object callbackLatestTimeLock = new object();
		private object callbackTimerLock = new object();
		private bool isPushingBack;
		private DateTime latestCallbackTime = new DateTime();
		private CancellationTokenSource cancellationToken;

		#endregion
	}
}
