// Stand-in for the network time server that Boot asks: an HTTP server on a loopback port that answers
// every GET with "0=" and the current Unix time in milliseconds.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class TimeServer : IDisposable
{
    readonly TcpListener mListener = new TcpListener(IPAddress.Loopback, 0);

    /// <summary>
    /// The address to point Boot.mTimeUrl at.
    /// </summary>
    public string Url { get; }

    public TimeServer()
    {
        mListener.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)mListener.LocalEndpoint).Port + "/";
        _ = AcceptLoop();
    }

    async Task AcceptLoop()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await mListener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Answer(client);
        }
    }

    static async Task Answer(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StringBuilder request = new StringBuilder();
                byte[] buffer = new byte[1024];
                while (!request.ToString().Contains("\r\n\r\n"))
                {
                    int read = await stream.ReadAsync(buffer, 0, buffer.Length);
                    if (read == 0)
                    {
                        return;
                    }
                    request.Append(Encoding.ASCII.GetString(buffer, 0, read));
                }
                string body = "0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                string response = "HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body;
                byte[] bytes = Encoding.ASCII.GetBytes(response);
                await stream.WriteAsync(bytes, 0, bytes.Length);
            }
            catch (Exception)
            {
            }
        }
    }

    public void Dispose()
    {
        mListener.Stop();
    }
}
