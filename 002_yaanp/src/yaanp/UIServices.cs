/*
 * Shows the wait cursor during UI work and restores it when the dispatcher goes idle: SetBusyState
 * sets a shared flag and cursor override, then starts an idle-priority timer whose tick clears
 * both.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace yaanp
{
    public static class UIServices
    {
        //Change cursor when Busy
        private static bool IsBusy;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetBusyState()
        {
            SetBusyState(true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SetBusyState(bool busy)
        {
            // Calls while already busy are ignored, so at most one timer is pending.
            if (busy != IsBusy)
            {
                IsBusy = busy;

                object e1 = null;
                if (busy)
                {
                    e1 = Cursors.Wait;
                }
                // A null override lets each element's own cursor show again.
                Mouse.OverrideCursor = (Cursor)e1;

                if (!IsBusy)
                    return;

                // This constructor starts the timer; a zero interval at ApplicationIdle priority
                // ticks only after queued higher-priority work is done.
                new DispatcherTimer(TimeSpan.FromSeconds(0),
                    DispatcherPriority.ApplicationIdle,
                    dispatcherTimer_Tick,
                    Application.Current.Dispatcher);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            if (sender is DispatcherTimer dispatcherTimer)
            {
                SetBusyState(false);
                dispatcherTimer.Stop();
            }
        }
    }
}
