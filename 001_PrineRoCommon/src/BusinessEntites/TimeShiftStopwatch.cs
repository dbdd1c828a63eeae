using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using PrineRo.Common.Helpers;

namespace PrineRo.Common.BusinessEntites
{
    /// <summary>
    /// Elapsed seconds can be offset by TimeShift, and while started the action runs about every
    /// millisecond on a pool thread.
    /// </summary>
    public sealed class TimeShiftStopwatch
    {
        private Action _action;

        public TimeShiftStopwatch(Action action)
        {
            _action = action;
            stopWatch = new Stopwatch();
        }
        public double TimeShift { get; set; }
        public double TimeShiftElapsed
        {
            // With 2.5 seconds measured and TimeShift -1, this returns 1.5.
            get { return stopWatch.Elapsed.TotalSeconds + TimeShift; }
        }
        private CancellationTokenSource cts = new CancellationTokenSource();
        private Stopwatch stopWatch;

        public void Start()
        {
            // A fresh token source per Start lets the stopwatch be started again after Stop has
            // cancelled the previous loop.
            var source = new CancellationTokenSource();
            cts = source;
            stopWatch.Start();
            Task.Run(() => ActionExecute(source.Token), source.Token);
        }
        
        
        void ActionExecute(CancellationToken token)
        {
            // The loop runs until Stop cancels the token, calling the action after each delay.
            while (!token.IsCancellationRequested)
            {
                DelayHelper.DelayMilliseconds(1);
                _action.Invoke();
            }
        }
        
        
        
        public void Stop()
        {
            // Restart and Reset only touch the stopwatch and leave the callback loop running.
            cts.Cancel();
            stopWatch.Stop();
        }
        public void Restart()
        {
            stopWatch.Restart();
        }
        public void Reset()
        {
            stopWatch.Reset();
        }
    }
}
