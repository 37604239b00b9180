using UnityEngine;
using WellaZo;

/// <summary>
/// Collection tab of the growing popup: pages of eight characters shown by its SeedCollectionItem
/// children.
/// </summary>
public class CollectionPopupHandler : MonoBehaviour
{
	public const int ITEMS_PER_PAGE = 8;

	[HideInInspector]
	public int currentCollecterPoint;

	public void Init()
	{
		currentCollecterPoint = 0;
		SetCollector(0);
	}

	/// <summary>
	/// Shows characters from firstIndex on, one per cell; cells past the catalogue are hidden.
	/// </summary>
	public void SetCollector(int firstIndex)
	{
		SeedCollectionItem[] items = GetComponentsInChildren<SeedCollectionItem>(true);

		for (int i = 0; i < items.Length; i++)
		{
			int index = firstIndex + i;
			bool inCatalogue = index < ReferenceBook.characterItems.Count;

			items[i].gameObject.SetActive(inCatalogue);
			if (inCatalogue)
				items[i].Init(index);
		}
	}

	public void PushNextButton()
	{
		SoundController.Instance.PlaySound(SoundController.Instance.tick);

		currentCollecterPoint = (currentCollecterPoint + 1) % PageCount();
		SetCollector(currentCollecterPoint * ITEMS_PER_PAGE);
	}

	public void PushBeforeButton()
	{
		SoundController.Instance.PlaySound(SoundController.Instance.tick);

		currentCollecterPoint = (currentCollecterPoint + PageCount() - 1) % PageCount();
		SetCollector(currentCollecterPoint * ITEMS_PER_PAGE);
	}

	int PageCount()
	{
		return (ReferenceBook.characterItems.Count + ITEMS_PER_PAGE - 1) / ITEMS_PER_PAGE;
	}
}
