// Stand-in for the Bongo registration API (api.registration.example) and login API (api.loginservice.example),
// servers that can't be had here: one small server on loopback that keeps the users registered while it runs.
using System;
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Syterio.DAL.Bongo;

namespace BongoApi
{
	public static class Server
	{
		public static WebApplication Start(int port)
		{
			var users = new ConcurrentDictionary<string, BongoUser>();
			var app = WebApplication.Create();
			app.Urls.Add("http://127.0.0.1:" + port);
			app.MapPost("/api/bongo", (BongoUser user) => users.TryAdd(user.Email, user));
			app.MapPost("/api/bongologin", (BongoLogin login) =>
				users.TryGetValue(login.Email, out var user) && user.PasswordHash == login.PasswordHash ? user.Email : "false");
			app.StartAsync().Wait();
			return app;
		}

		static void Main(string[] args)
		{
			var app = Start(args.Length > 0 ? int.Parse(args[0]) : 5080);
			Console.WriteLine("Bongo API stand-in listening on " + string.Join(", ", app.Urls));
			app.WaitForShutdown();
		}
	}
}
