namespace Message
{
	public class BaseMessage
	{
	}

	public class ChangeGoldMessage : BaseMessage
	{
		/// <summary>
		/// Added to the gold: negative for a cost, positive for a refund.
		/// </summary>
		public int gold;

		public ChangeGoldMessage(int gold)
		{
			this.gold = gold;
		}
	}
}
