// Stand-in for the RSG promises library: only what the customer display calls. The resolver runs
// at construction; handlers attached before or after settling run once, on the settling thread or
// at once on the attaching thread.
using System;
using System.Collections.Generic;

namespace RSG
{
    public class Promise<T>
    {
        private readonly object _sync = new object();
        private readonly List<Action> _handlers = new List<Action>();
        private bool _settled;
        private T _value;
        private Exception _error;

        public Promise(Action<Action<T>, Action<Exception>> resolver)
        {
            try
            {
                resolver(Resolve, Reject);
            }
            catch (Exception e)
            {
                Reject(e);
            }
        }

        private void Resolve(T value)
        {
            Settle(value, null);
        }

        private void Reject(Exception error)
        {
            Settle(default(T), error ?? new ArgumentNullException(nameof(error)));
        }

        private void Settle(T value, Exception error)
        {
            Action[] handlers;
            lock (_sync)
            {
                if (_settled) return;
                _settled = true;
                _value = value;
                _error = error;
                handlers = _handlers.ToArray();
                _handlers.Clear();
            }
            foreach (var handler in handlers) handler();
        }

        private void OnSettled(Action handler)
        {
            lock (_sync)
            {
                if (!_settled)
                {
                    _handlers.Add(handler);
                    return;
                }
            }
            handler();
        }

        /// <summary>Runs onResolved with the value; the promise it gives rejects when this one does or onResolved throws.</summary>
        public Promise<T> Then(Action<T> onResolved)
        {
            return new Promise<T>((resolve, reject) => OnSettled(() =>
            {
                if (_error != null)
                {
                    reject(_error);
                    return;
                }
                try
                {
                    onResolved(_value);
                    resolve(_value);
                }
                catch (Exception e)
                {
                    reject(e);
                }
            }));
        }

        /// <summary>Runs onRejected with the error, if this promise rejects.</summary>
        public void Catch(Action<Exception> onRejected)
        {
            OnSettled(() =>
            {
                if (_error != null) onRejected(_error);
            });
        }
    }
}
