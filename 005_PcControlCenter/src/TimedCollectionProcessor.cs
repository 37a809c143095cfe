/*
 * Runs a supplied action once on a collection and item after a five-second delay. The constructor
 * stores all three and builds a one-shot timer, StartTimer starts it, and the timer callback runs
 * the action under a lock and then disposes the timer.
 */
using System;
using System.Collections.ObjectModel;
using System.Timers;

public class TimedCollectionProcessor<T>
{
    #region 私有字段

    // 保证操作只执行一次的标志
    private bool _isActionHandled = false;

    // 线程安全锁
    private readonly object _lock = new object();

    // 定时器
    private System.Timers.Timer _timer;

    // 要操作的集合和操作的项
    private readonly ObservableCollection<T> _collection;
    private readonly Action<ObservableCollection<T>, T> _actionToProcess;
    private readonly T _itemToDelete;
    #endregion

    // 构造器
    public TimedCollectionProcessor(ObservableCollection<T> collection, Action<ObservableCollection<T>, T> actionToProcess, T itemToDelete)
    {
        _collection = collection;
        _actionToProcess = actionToProcess;
        _itemToDelete = itemToDelete;

        _timer = new System.Timers.Timer(5000); // 设置定时器为5秒
        _timer.Elapsed += OnTimerElapsed;       // 设置定时器的回调
        _timer.AutoReset = false;               // 设置定时器只触发一次
    }

    // 启动计时器的方法
    public void StartTimer()
    {
        _timer.Start();
        Console.WriteLine("计时器已启动，5秒后执行删除操作。");
    }

    // 定时器回调函数
    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        // Elapsed is raised on a thread-pool thread, so the lock and flag keep the action to a
        // single run.
        lock (_lock)
        {
            if (!_isActionHandled)
            {
                // A null action is skipped, but the flag is still set.
                _actionToProcess?.Invoke(_collection, _itemToDelete);
                _isActionHandled = true;
            }
        }

        // Disposal happens outside the lock, after the action has run or been skipped.
        _timer.Dispose(); // 释放定时器资源
    }
}
