namespace Consts
{
	/// <summary>
	/// Constants of the user's monsters.
	/// </summary>
	public class UserMonster
	{
		/// <summary>
		/// Which info popup a monster frame opens: the monster itself or its evolved form.
		/// </summary>
		public enum PopupInfoKindType
		{
			Each = 0,
			Evolve = 1,
		}
	}
}
