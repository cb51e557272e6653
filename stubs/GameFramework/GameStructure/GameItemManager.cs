// Stand-in for the Game Framework's game item manager: a set of worlds or levels with one selected.
namespace GameFramework.GameStructure
{
	public class GameItemManager<T> where T : GameItem
	{
		public T[] Items { get; private set; }
		public T Selected { get; set; }

		public GameItemManager(T[] items)
		{
			Items = items;
			Selected = items.Length > 0 ? items[0] : null;
		}

		/// <summary>The item with this number, or null.</summary>
		public T GetItem(int number)
		{
			foreach (T item in Items)
			{
				if (item.Number == number)
					return item;
			}
			return null;
		}

		public void SetSelected(int number)
		{
			Selected = GetItem(number);
		}
	}
}
