// Stands in for the Umeng analytics SDK (Umeng.GA): prints each event to the console.
using System;

namespace Umeng
{
	public static class GA
	{
		public static void Buy(string item, int amount, double price)
		{
			Console.WriteLine("Umeng GA.Buy item " + item + " amount " + amount + " price " + price);
		}
	}
}
