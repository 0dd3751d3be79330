/*
 * A Soomla virtual good that keeps no stored balance of its own: giving or taking it changes the
 * fame of the scene's JobOwnerAccount by FameAmount per unit, and FameAmount is read from and
 * written to JSON under "fame_amount".
 */
using System;

namespace Soomla.Store {
	
	public class FameVG : VirtualGood {

		private const string FAME_AMOUNT_JSON = "fame_amount";

		public readonly int FameAmount;

		public FameVG(int fameAmount, string name, string description, string itemId, PurchaseType purchaseType) 
			: base(name, description, itemId, purchaseType) 
		{
			FameAmount = fameAmount;
		}
		
		public FameVG(JSONObject jsonItem) : base(jsonItem) {
			FameAmount = Convert.ToInt32(jsonItem[FAME_AMOUNT_JSON].n);
		}
		
		public override JSONObject toJSONObject() {
			JSONObject obj = base.toJSONObject();
			obj.AddField(FAME_AMOUNT_JSON, FameAmount);
			return obj;
		}

		public override int Give(int amount, bool notify)
		{
			// Gives the fame directly to the player
			JobOwnerAccount jobOwnerAccount = UnityEngine.Object.FindObjectOfType<JobOwnerAccount>();

			if (jobOwnerAccount != null)
			{
				// One ModFame call per unit. For example, amount 3 with FameAmount 50 adds 150
				// fame, and the player's new fame total is returned.
				for (int i = 0; i < amount; i++)
				{
					jobOwnerAccount.ModFame(FameAmount);
				}

				return jobOwnerAccount.Fame;
			}

			// With no JobOwnerAccount in the scene, no fame changes and -1 is returned.
			return -1;
		}

		public override int Take(int amount, bool notify)
		{
			// Takes the fame directly from the player
			JobOwnerAccount jobOwnerAccount = UnityEngine.Object.FindObjectOfType<JobOwnerAccount>();
			
			if (jobOwnerAccount != null)
			{
				for (int i = 0; i < amount; i++)
				{
					jobOwnerAccount.ModFame(-FameAmount);
				}
				
				return jobOwnerAccount.Fame;
			}
			
			return -1;
		}

		protected override bool canBuy() {
			return CanAfford();
		}
	}
}
