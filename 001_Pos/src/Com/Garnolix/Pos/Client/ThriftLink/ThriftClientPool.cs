/*
 * Lends open Thrift socket transports for one Host:Port and takes them back, capping how many are
 * out at once and how many are kept idle. Every pool built for the same Host:Port shares one
 * PoolState from the static States map, so the idle queue and the borrowed count carry over from
 * one pool instance to the next, while each instance applies the limits of its own config to that
 * shared state. A successful BorrowInstance leaves Active raised until ReturnInstance hands the
 * transport back and calls Release, which lowers the count and wakes any waiting borrowers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Thrift.Transport;

namespace Com.Garnolix.Pos.Client.ThriftLink
{
    /// <summary>
    /// Thrift连接池：借出到Host:Port的已打开连接，并按配置限制借出数和空闲数。
    /// 同一Host:Port的连接池实例共用空闲连接和借出计数，因此每次新建的ClientManager也能复用连接。
    /// </summary>
    public class ThriftClientPool
    {
        /// <summary>
        /// Timeout handed to TSocket in milliseconds, so 10 seconds.
        /// </summary>
        private const int SocketTimeout = 10 * 1000;

        /// <summary>
        /// One PoolState per "Host:Port" key. Lookups and inserts are guarded by locking the
        /// dictionary itself; each PoolState is then guarded by its own lock.
        /// </summary>
        private static readonly Dictionary<string, PoolState> States = new Dictionary<string, PoolState>();

        private readonly ThriftClientConfig _config;
        private readonly PoolState _state;

        /// <summary>
        /// Active counts transports that are out, whether they came from Idle or were newly opened;
        /// Idle holds open transports waiting to be lent.
        /// </summary>
        private class PoolState
        {
            public readonly Queue<TTransport> Idle = new Queue<TTransport>();
            public int Active;
        }

        /// <summary>
        /// Only the instance that creates the state for a key opens MinIdle connections. Later
        /// instances for the same key reuse the queue as it stands. The prefill runs under the
        /// state lock, so a borrower on the same key waits until it ends.
        /// </summary>
        public ThriftClientPool(ThriftClientConfig config)
        {
            _config = config;
            bool created;
            lock (States)
            {
                var key = $"{config.Host}:{config.Port}";
                created = !States.TryGetValue(key, out _state);
                if (created)
                {
                    _state = States[key] = new PoolState();
                }
            }

            if (!created) return;
            lock (_state)
            {
                for (var i = 0; i < config.MinIdle; i++)
                {
                    _state.Idle.Enqueue(CreateTransport());
                }
            }
        }

        private TTransport CreateTransport()
        {
            var transport = new TSocket(_config.Host, _config.Port, SocketTimeout);
            transport.Open();
            return transport;
        }

        /// <summary>
        /// 借出连接；已借出MaxActive个时最多等待MaxWait秒，超时抛出TimeoutException
        /// </summary>
        public TTransport BorrowInstance()
        {
            TTransport transport = null;
            lock (_state)
            {
                // The deadline is fixed once, so wake-ups do not extend the total wait. For
                // example, with MaxActive 2 and 2 out, a third caller waits up to MaxWait seconds,
                // and leaves the loop once a return drops Active to 1.
                var deadline = DateTime.UtcNow.AddSeconds(_config.MaxWait);
                // This is a loop, not an if, because PulseAll wakes every waiter and another
                // waiter may take the freed slot first.
                while (_state.Active >= _config.MaxActive)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(_state, left))
                    {
                        throw new TimeoutException($"ThriftClientPool: no connection free within {_config.MaxWait} s");
                    }
                }

                if (_state.Idle.Count > 0)
                {
                    transport = _state.Idle.Dequeue();
                }
                // The slot is claimed before the lock is released, so opening a connection outside
                // the lock cannot push the count past MaxActive.
                _state.Active++;
            }

            try
            {
                if (transport == null)
                {
                    return CreateTransport();
                }

                // The check only reads IsOpen and makes no round trip. A closed idle transport is
                // replaced by a new one.
                if (_config.ValidateOnBorrow && !transport.IsOpen)
                {
                    transport.Close();
                    return CreateTransport();
                }

                return transport;
            }
            catch
            {
                // Gives back the slot claimed above when opening a transport throws; without this,
                // Active would stay raised and later borrowers would wait for a slot nobody holds.
                Release();
                throw;
            }
        }

        /// <summary>
        /// 归还连接；空闲连接已达MaxIdle或校验不通过的连接被关闭
        /// </summary>
        public void ReturnInstance(TTransport transport)
        {
            lock (_state)
            {
                // For example, with MaxIdle 3 and 3 already idle, the returned transport is closed
                // rather than queued.
                if (_state.Idle.Count < _config.MaxIdle && (!_config.ValidateOnReturn || transport.IsOpen))
                {
                    _state.Idle.Enqueue(transport);
                }
                else
                {
                    transport.Close();
                }
            }
            // Runs after the first lock is released. Release takes the lock again to lower Active
            // and wake waiters.
            Release();
        }

        private void Release()
        {
            lock (_state)
            {
                _state.Active--;
                Monitor.PulseAll(_state);
            }
        }
    }
}
