/*
 * Lays out monster entries in a five-column grid by cloning a hidden template element under this
 * transform.
 */
using System.Collections.Generic;
using UI2.Lobby.Models;
using UnityEngine;

namespace UI2.Lobby.Deck.View
{
	public class MonsterList : MonoBehaviour
	{
		[SerializeField] Element _monster;

		List<Element> _monsters = new List<Element>();

		float _startX = 73;
		float _startY = 110;
		float _sizeW = 136;
		float _sizeH = -188;

		void Start()
		{
			_monster.gameObject.SetActive(false);
		}

		///<summary>
		/// リストにデータを渡してもらいセットしていく
		///</summary>
		///<param name="list">リスト情報</param>
		public void OnSetList(List<MonsterModel> list)
		{
			// Each call adds clones and leaves any earlier ones in place.
			for (int index = 0; index < list.Count; index++)
			{
				// Integer division already rounds down. Index 7 gives 7 / 5 = 1 and 7 % 5 = 2,
				// which places it at x = 136 * 2 + 73 = 345 and y = -188 + 110 = -78.
				int col = Mathf.CeilToInt(index / 5);
				int row = Mathf.CeilToInt(index % 5);

				float x = _sizeW * row + _startX;
				float y = _sizeH * col + _startY;

				var obj = GameObject.Instantiate(_monster.gameObject, this.transform, false);
				obj.gameObject.transform.localPosition = new Vector3(x, y, 0);
				obj.gameObject.SetActive(true);

				var model = obj.GetComponent<Element>();
				model.OnSetData(list[index].Id);
				_monsters.Add(model);
			}
		}
	}
}
