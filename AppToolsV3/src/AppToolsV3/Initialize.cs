/*
 * Stores build data, applies production settings when requested, forwards platform connectivity
 * changes to the messaging events and registers a LiteDB color mapping before initializing the
 * messaging events.
 */
using System;
using System.Runtime.CompilerServices;
using AppToolsV3.Models;
using Xamarin.Forms;

namespace AppToolsV3
{
	static public class Initialize
	{
		public static void Init(bool isProductive, string sku, DateTime compileTime)
		{
			StaticValues.SKU = sku;
			StaticValues.CompileTime = compileTime;

			if (isProductive)
			{
				InitProd();
			}

            Xamarin.Essentials.Connectivity.ConnectivityChanged += (sender, e) =>
            {
                MessagingEvents.ConnectivityChanged.Send(new object(), e);
            };
            // Colors persist in LiteDB as hex strings and are restored with FromHex.
            LiteDB.BsonMapper.Global.RegisterType<Color>(color => color.ToHex(), bson => Color.FromHex(bson.AsString));
			MessagingEvents.Init();
		}

        private static void InitProd()
		{
			StaticValues.ReleaseMode = StaticValues.ReleaseModes.Prod;
			StaticValues.MRBackend.ServerAddress = "https://prod-backend.example/";
        }
    }
}
