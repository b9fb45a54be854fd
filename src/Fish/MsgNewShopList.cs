/*
 * Reads the items of the first tab in result.tabs, each a positional array of 13 values, into
 * ShopData.CommonProduct objects and hands each one to ShopData.inst.SetShopList in array order.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
	public class MsgNewShopList : MsgBase
	{
		public MsgNewShopList(JObject obj)
		{
			JArray itemArr = (JArray)((JObject)((JArray)((JObject)obj.GetValue("result")).GetValue("tabs"))[0]).GetValue("items");
			for (int i = 0; i < itemArr.Count; i++)
			{
				JArray arr = (JArray)itemArr[i];
				ShopData.CommonProduct product = new ShopData.CommonProduct();
				product.name = (string)arr[0];
				product.des = (string)arr[1];
				product.icon = (string)arr[2];
				product.innerId = (int)arr[3];
				product.addFirstBuy = (string)arr[4];
				product.addVip = (string)arr[5];
				product.addHighMultiple = (string)arr[6];
				product.addChipRation = (float)arr[7];
				product.productId = (string)arr[8];
				product.type = (ShopData.ProductType)(int)arr[9];
				// A buy type of "exchange" maps to ConchExChange; any other string maps to
				// DirectBuy.
				product.buyType = ((string)arr[10] == "exchange" ? ShopData.BuyType.ConchExChange : ShopData.BuyType.DirectBuy);
				product.price = (int)arr[11];
				product.number = (int)arr[12];
				ShopData.inst.SetShopList(product);
			}
		}
	}
}
