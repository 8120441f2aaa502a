/*
 * Pools items, reusing a free one or instantiating by id.
 */
using Unit.Item;

public class ItemSpawner : ObjectPool<ItemSpawner, BaseItem>
{
	public BaseItem GetItem(int id)
	{
		return Get(i => i.id == id);
	}

	public void PushItem(BaseItem item)
	{
		Push(item);
	}
}
