using System;
using System.Collections.Generic;
using System.Threading;


namespace OMRONTagProvider
{
	/// <summary>
	/// A utility class to help retrying failing actions.
	/// </summary>
	public static class Retry
	{
		/// <summary>
		/// Executes the specified action <paramref name="action"/>. If it throws an exception, next call will take place after <paramref name="retryInterval"/>. Up to <paramref name="maxAttemptCount"/> total tries are made, exception is rethrown if last attempt fails.
		/// </summary>
		public static void Do(System.Action action, TimeSpan retryInterval, int maxAttemptCount = 3)
		{
			// The action is wrapped as a function returning null so both overloads share one retry
			// loop.
			Do<object>(() =>
			{
				action();
				return null;
			}, retryInterval, maxAttemptCount);
		}

		/// <summary>
		/// Executes the specified action <paramref name="action"/>. If it throws an exception, next call will take place after <paramref name="retryInterval"/>. Up to <paramref name="maxAttemptCount"/> total tries are made, exception is rethrown if last attempt fails.
		/// </summary>
		public static T Do<T>(Func<T> action, TimeSpan retryInterval, int maxAttemptCount = 3)
		{
			var exceptions = new List<Exception>();

			// When maxAttemptCount is zero or less the action never runs and an empty
			// AggregateException is thrown.
			for (int attempted = 0; attempted < maxAttemptCount; attempted++)
			{
				try
				{
					// Only attempts after the first wait, so three tries with a one second
					// interval take at least two seconds.
					if (attempted > 0)
					{
						Thread.Sleep(retryInterval);
					}
					return action();
				}
				catch (Exception ex)
				{
					exceptions.Add(ex);
				}
			}
			// Every failure is kept in order, so the caller sees all attempts and not just the
			// last one.
			throw new AggregateException(exceptions);
		}
	}
}
