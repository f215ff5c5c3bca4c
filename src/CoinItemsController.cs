/*
 * Lays out one pooled CoinItemView per BankModel item in a two-column grid under ContentContainer.
 */
using UnityEngine;

public class CoinItemsController : MonoBehaviour {

	[SerializeField]
	private CoinItemView CoinItem;

	[SerializeField]
	private GameObject ContentContainer;
	
	private void Awake(){
		ObjectPool.CreatePool<CoinItemView>(CoinItem);
	}
	
	public void AddItems(){
		int counter = 0;
		float offset = 0;
		
		foreach(BankItem item in BankModel.items.Values){

			// Despite the name, this is true for odd indexes, which go to the right column.
			bool even = counter % 2 == 1;

			// Trace: item 0 sits at x+0, item 1 at x+395. After item 1 the row offset drops 125,
			// so items 2 and 3 sit 125 lower.
			float xOffset = ContentContainer.transform.position.x + (even ? 395: 0);
			
			CoinItemView itemView = ObjectPool.Spawn<CoinItemView>(CoinItem);
			
			// z is 10 less than the container's z so the views sit in front of it.
			itemView.gameObject.transform.position = new Vector3(xOffset, ContentContainer.transform.position.y + offset, ContentContainer.transform.position.z - 10);
			itemView.gameObject.transform.parent = ContentContainer.transform;
			itemView.transform.name = "Coin Item " + counter.ToString();
			
			itemView.Init(item.id, item.identifier, item.label, item.coins.ToString());
		
			counter++;
			if(even){
				offset -=125;
			}
		}	
	}
}
