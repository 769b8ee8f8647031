/*
 * Polls the heartbeat API for one live broadcast on a timer and raises Received with each parsed
 * response. Start sets Enable and launches receiveTask, which requests, parses and dispatches a
 * heartbeat, then waits ReceiveTimeSpan, and repeats while Enable is true. Stop and Dispose only
 * clear Enable, so the loop ends after its current wait. Handlers run on the
 * SynchronizationContext captured at construction when there is one, and otherwise on the polling
 * thread. The handler list is shared between threads and updated without locks.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using LibNiconico.NiconicoApi.Extentions;
using LibNiconico.NiconicoApi.Internal;
using LibNiconico.NiconicoApi.Internal.Http;
using LibNiconico.NiconicoApi.Utils;

namespace LibNiconico.NiconicoApi.HeartBeat
{
    /// ニコニコ動画ハートBeatクライアント
    internal class NiconicoHeartBeatClient : INiconicoHeartBeatClient, IDisposable
    {
        /// <summary>
        /// This is the backing field of Received; the accessors below replace it whole, because
        /// delegates are immutable.
        /// </summary>
        private NiconicoHeartBeatReceivedHandler receivedHandler;
        private NiconicoAuth _auth;
        private Uri targetUrl;
        private Task receiveLoop;
        private string id;
        private SynchronizationContext synchronizationContext;

        /// 

        /// 受信時の処理
        /// 
        public event NiconicoHeartBeatReceivedHandler Received
        {
            add
            {
                NiconicoHeartBeatReceivedHandler cache;
                NiconicoHeartBeatReceivedHandler comparand;
                // CompareExchange stores the new delegate only if receivedHandler still equals the
                // value just read; if another thread changed it in the meantime, the loop reads it
                // again and retries, so no concurrent subscription is lost.
                do
                {
                    cache = receivedHandler;
                    comparand = (NiconicoHeartBeatReceivedHandler)Delegate.Combine(cache, value);
                } while (cache != Interlocked.CompareExchange(ref receivedHandler, comparand, cache));
            }
            remove
            {
                NiconicoHeartBeatReceivedHandler cache;
                NiconicoHeartBeatReceivedHandler comparand;
                do
                {
                    cache = receivedHandler;
                    comparand = (NiconicoHeartBeatReceivedHandler)Delegate.Remove(cache, value);
                } while (cache != Interlocked.CompareExchange(ref receivedHandler, comparand, cache));
            }
        }

        /// 

        /// 受信間隔
        /// 
        public TimeSpan ReceiveTimeSpan
        {
            // The value is read again before each wait, so a change takes effect at the next
            // interval; the constructor sets it to 3 minutes.
            get;
            set;
        }

        /// 

        /// ハートビートが有効かどうか
        /// 
        public bool Enable
        {
            get;
            private set;
        }

        /// 

        /// コンストラクタ
        /// 
        /// 生放送のURL
        /// 生放送lvID
        /// 認証クライアント
        internal NiconicoHeartBeatClient(Uri url, String id, NiconicoAuth auth)
            : this(url, id, auth, SynchronizationContext.Current)
        {
        }
        
        /// 

        /// コンストラクタ
        /// 
        /// 生放送のURL
        /// 生放送lvID
        /// 認証クライアント
        internal NiconicoHeartBeatClient(Uri url, String id, NiconicoAuth auth, SynchronizationContext synchronizationContext)
        {
            this._auth = auth;
            this.targetUrl = url;
            this.receivedHandler = null;
            this.ReceiveTimeSpan = TimeSpan.FromMinutes(3.0);
            this.id = id;
            this.Enable = false;
            this.receiveLoop = null;
            // The shorter constructor passes SynchronizationContext.Current, so a client built on
            // a UI thread delivers its events back to that thread.
            this.synchronizationContext = synchronizationContext;
        }

        /// 

        /// 動作開始
        /// 
        public void Start()
        {
            // A loop still waiting after Stop goes on; one that has ended is started again.
            this.Enable = true;
            if (receiveLoop == null || receiveLoop.IsCompleted)
            {
                receiveLoop = receiveTask();
            }
        }

        /// 

        /// 動作停止
        /// 
        public void Stop()
        {
            this.Enable = false;
        }

        /// 

        /// 動作処理
        /// 
        /// タスク
        private async Task receiveTask()
        {
            int errorCount = 0;
            // The first request goes out at once; Enable is checked only here, after each wait.
            while (Enable)
            {
                try
                {
                    // A new API object is built for every request and disposed at the end of the
                    // using block.
                    using (var api = new NiconicoInfoGetApiXmlImpl(targetUrl, NiconicoHttpClient.CreateNiconicoApi(_auth)))
                    {
                        var data = await api.GetAsync(new NicoGetHeartBeatQueryInfo(id)).ConfigureAwait(false);
                        // When no context was captured, handler exceptions surface here and are
                        // counted as failures, the same as network errors.
                        onReceived(NicoHeartBeatResponse.Parse(data.Content));
                    }
                    errorCount = 0;
                }
                catch (Exception)
                {
                    // Polling stops on the fifth failure in a row; a success resets errorCount.
                    if (errorCount > 3) this.Enable = false;
                    errorCount++;
                }
                // Failed requests wait the same interval before they are retried.
                await Task.Delay(ReceiveTimeSpan).ConfigureAwait(false);
            }
        }

        /// 

        /// 受信時のハンドラ
        /// 
        /// レスポンスデータ
        private void onReceived(NicoHeartBeatResponse response)
        {
            if (synchronizationContext != null)
            {
                // Post queues the call without waiting, so the loop moves on to its delay while
                // the handlers run on the context.
                synchronizationContext.Post((s) => receivedAction(response), null);
            }
            else
            {
                receivedAction(response);
            }
        }

        /// 

        /// 受信時の処理
        /// 
        /// 
        private void receivedAction(NicoHeartBeatResponse response)
        {
            // The handler is read once, so a Dispose on another thread between check and call is safe.
            receivedHandler?.Invoke(new NicoHaertBeatReceivedEventArgs(response));
        }

        /// 

        /// 破棄処理
        /// 
        public void Dispose()
        {
            this.Stop();
            // Clearing the handlers also silences callbacks that were posted but have not yet run,
            // because receivedAction reads the field when it executes.
            receivedHandler = null;
        }
    }
}
