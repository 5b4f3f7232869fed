using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Each test starts from a fresh engine, with the HTTP proxy at a closed port of this machine.
	public abstract class PlayerTest
	{
		protected PlayerTest()
		{
			Player.Reset();
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			listener.Stop();
		}

		// Plays frames in real time until the condition holds.
		protected static void StepUntil(Func<bool> done)
		{
			for (int i = 0; i < 1000 && !done(); i++)
			{
				Thread.Sleep(2);
				Player.Step();
			}
		}

		protected static T Find<T>(string name) where T : Component
		{
			return GameObject.Find(name).GetComponent<T>();
		}

		protected static void AssertNear(Vector3 expected, Vector3 actual)
		{
			Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
		}
	}
}
