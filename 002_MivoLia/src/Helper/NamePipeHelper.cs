/*
 * Keeps one listener per session on a named pipe whose name carries the session id, and lets
 * another process in that session send it lines of text. ListenFromNamePipe loops: it creates a
 * single-instance server, waits for a client, passes each received line to onMessage, then
 * disposes the pipe and waits again. The static s_cts is shared: starting a listener cancels the
 * previous one, StopListen cancels the current one, and only a listener that ends without being
 * cancelled calls onListenerExit. SendToNamePipeAsync is the client side, connecting for up to 2
 * seconds and writing one line.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Text;

using PcManagerSharedLib;

namespace MivoLia.Helper;

public static class NamePipeHelper
{
    private static readonly string PipeName = $"MivoLia_SingleInstance_Pipe_{Process.GetCurrentProcess().SessionId}";
    private static CancellationTokenSource? s_cts;
    private const int ServerErrorRecoveryMs = 1000;
    private const int MaxConsecutiveRetries = 10;
    
    public static async Task ListenFromNamePipe(Action<string> onMessage, Action? onListenerExit = null)
    {
        // Interlocked.Exchange 原子操作：取消旧的listener并设置新cts, 避免多线程竞争问题
        var newCts = new CancellationTokenSource();
        // Exchange returns the old source, which is cancelled only after the new one is stored, so
        // the listener started later takes over the slot.
        Interlocked.Exchange(ref s_cts, newCts)?.Cancel();
        var token = newCts.Token;

        LogHelper.Info(LogConsts.AppTag, $"NamePipe ListenFromNamePipe start, pipe: {PipeName}");

        try
        {
            var consecutiveRetries = 0;
            // consecutiveRetries counts failures in a row, across both creation and IO errors, and
            // is reset only after a client connects. For example, nine failures each retry after a
            // 1 s pause, and the tenth ends the loop.
            while (!token.IsCancellationRequested)
            {
                NamedPipeServerStream? server = null;
                try
                {
                    try
                    {
                        // maxNumberOfServerInstances = 1: 独占模式，管道名在同一会话内全局唯一。
                        server = new NamedPipeServerStream(PipeName, PipeDirection.InOut);
                    }
                    catch (IOException createEx)
                    {
                        // 管道被其他实例占用或系统资源不足，有限重试
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }
                        consecutiveRetries++;
                        if (consecutiveRetries >= MaxConsecutiveRetries)
                        {
                            LogHelper.Error(LogConsts.AppTag, $"NamePipe server create failed, max retries reached: {createEx.Message}");
                            break;
                        }
                        LogHelper.Warn(LogConsts.AppTag, $"NamePipe server create failed, will retry ({consecutiveRetries}/{MaxConsecutiveRetries}): {createEx.Message}");
                        // A cancellation during this delay throws OperationCanceledException,
                        // which the catch below turns into leaving the loop.
                        await Task.Delay(ServerErrorRecoveryMs, token);
                        continue;
                    }

                    LogHelper.Debug(LogConsts.AppTag, "NamePipe server waiting for connection...");
                    await server.WaitForConnectionAsync(token);
                    consecutiveRetries = 0;
                    LogHelper.Info(LogConsts.AppTag, "NamePipe server client connected");

                    using var reader = new StreamReader(server, Encoding.UTF8, false, leaveOpen: true);
                    string? line;
                    // Each line is one message: ReadLineAsync strips the newline, and null means
                    // the client closed, after which the pipe is disposed and a new server is
                    // created.
                    while ((line = await reader.ReadLineAsync()) != null)
                    {
                        LogHelper.Info(LogConsts.AppTag, $"NamePipe server received: {line}");
                        try
                        {
                            // An exception from onMessage is logged, and the next line is still
                            // read.
                            onMessage?.Invoke(line);
                        }
                        catch (Exception callbackEx)
                        {
                            LogHelper.Error(LogConsts.AppTag, $"NamePipe onMessage callback error: {callbackEx}");
                        }
                    }
                    LogHelper.Debug(LogConsts.AppTag, "NamePipe server client disconnected");
                    // 正常断开连接后继续循环等待下一个连接
                }
                catch (OperationCanceledException)
                {
                    LogHelper.Info(LogConsts.AppTag, "NamePipe server stopped (cancelled)");
                    break;
                }
                catch (IOException ioEx)
                {
                    // IO错误 (客户端断开、管道中断等),恢复
                    
                    // 应用已经关闭，管道断开是预期行为
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    consecutiveRetries++;
                    if (consecutiveRetries >= MaxConsecutiveRetries)
                    {
                        LogHelper.Error(LogConsts.AppTag, $"NamePipe server IO error, max retries reached: {ioEx.Message}");
                        break;
                    }
                    LogHelper.Warn(LogConsts.AppTag, $"NamePipe server IO error, will retry ({consecutiveRetries}/{MaxConsecutiveRetries}): {ioEx.Message}");
                    // This delay sits inside a catch block, so a cancellation here escapes to the
                    // outer catch rather than the one above.
                    await Task.Delay(ServerErrorRecoveryMs, token);
                }
                catch (Exception ex)
                {
                    LogHelper.Error(LogConsts.AppTag, $"NamePipe server unrecoverable error, stopping: {ex}");
                    break;
                }
                finally
                {
                    // Runs on every way out of an iteration, including continue and break, so each
                    // server is disconnected and disposed before the next one is made.
                    if (server != null)
                    {
                        try
                        {
                            if (server.IsConnected)
                                server.Disconnect();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Warn(LogConsts.AppTag, $"NamePipe server disconnect error: {ex}");
                        }

                        try
                        {
                            server.Dispose();
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Warn(LogConsts.AppTag, $"NamePipe server dispose error: {ex}");
                        }
                    }
                    server = null;
                }
            }
        }
        catch (OperationCanceledException)
        {
            LogHelper.Info(LogConsts.AppTag, "NamePipe server stopped (cancelled)");
        }
        catch (Exception err)
        {
            LogHelper.Error(LogConsts.AppTag, $"NamePipe server fatal error: {err.Message}");
        }
        finally
        {
            // 仅当 s_cts 仍指向本实例时才清除，然后释放本实例
            Interlocked.CompareExchange(ref s_cts, null, newCts);
            newCts.Dispose();
        }

        LogHelper.Info(LogConsts.AppTag, "NamePipe ListenFromNamePipe exited");

        // 如果是非正常取消退出（非上层主动Cancel），通知上层恢复
        if (!token.IsCancellationRequested)
        {
            // Reached after the retries run out or after an unexpected error, not after StopListen
            // or a newer listener's start, since both cancel this token.
            LogHelper.Error(LogConsts.AppTag, "NamePipe listener exited abnormally, single-instance communication disabled");
            try
            {
                onListenerExit?.Invoke();
            }
            catch (Exception ex)
            {
                LogHelper.Error(LogConsts.AppTag, $"NamePipe onListenerExit callback error: {ex}");
            }
        }
    }

    /// <summary>
    /// Only the listener currently held in s_cts is cancelled, and it exits without calling
    /// onListenerExit.
    /// </summary>
    public static void StopListen()
    {
        s_cts?.Cancel();
    }

    /// <summary>
    /// Writes message plus a newline as one frame, so a message containing line breaks arrives as
    /// several onMessage calls. Errors and the timeout are only logged and the task completes
    /// normally, so the caller cannot tell whether the text was delivered.
    /// </summary>
    public static async Task SendToNamePipeAsync(string message)
    {
        // 2秒超时: 当另一个实例已关闭/管道已释放时，ConnectAsync会无限等待。
        var timeoutCts = new CancellationTokenSource(2000); 
        try
        {
            LogHelper.Info(LogConsts.AppTag, $"NamePipe client connecting, pipe: {PipeName}");
            // The write-only client matches the server's read-only use of the pipe. The writer
            // leaves the stream open, and both are disposed at the end of the try.
            using var client = new NamedPipeClientStream(".", PipeName, PipeDirection.Out);
            await client.ConnectAsync(timeoutCts.Token);

            LogHelper.Info(LogConsts.AppTag, $"NamePipe client connected, sending: {message}");
            using var writer = new StreamWriter(client, Encoding.UTF8, -1, leaveOpen: true) { AutoFlush = true };
            await writer.WriteLineAsync(message);
            LogHelper.Info(LogConsts.AppTag, "NamePipe client sent ok");
        }
        catch (OperationCanceledException)
        {
            LogHelper.Error(LogConsts.AppTag, $"NamePipe client timeout after 2s, pipe: {PipeName}");
        }
        catch (ObjectDisposedException)
        {
            LogHelper.Error(LogConsts.AppTag, $"NamePipe client CTS disposed during connect, pipe: {PipeName}");
        }
        catch (Exception ex)
        {
            LogHelper.Error(LogConsts.AppTag, $"NamePipe client error: {ex.Message}");
        }
        finally
        {
            timeoutCts.Dispose();
        }
    }
}
