/*
 * Publishes each path's node positions to GameData when the map starts, and shows or hides the
 * director objects for GameplayManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Gameplay.Map
{
	public class MapController : MonoBehaviour
    {
        public Director[] listDirector;
		
        /// <summary>
        /// A line's index in this list becomes its line index in GameData.
        /// </summary>
        public List<LineController> ListLine =
			new List<LineController>();

        public static MapController Instance;
        
		private void Start()
		{            
			SetLineToGameData();			  
            // Instance is set after the line data is sent, so it is only available once this Start
            // has run; a newly loaded map replaces it.
            Instance = this;
        }

		private void SetLineToGameData()
		{
			int numberOfLine = ListLine.Count;
			Singleton<GameData>.Instance.NumberOfLine = numberOfLine;
			for (int i=0; i<numberOfLine; i++)
			{
				List<Vector3> temp = new List<Vector3>();
				for (int j=0; j<ListLine[i].listNode.Count; j++)
				{
				    temp.Add(ListLine[i].listNode[j].transform.position);
				}
				Singleton<GameData>.Instance.InsertLinePoint(i, temp);
			}
		}

        public void TurnDirector(bool state)
        {
            for(int i=0; i< listDirector.Length; i++)
            {
                listDirector[i].gameObject.SetActive(state);
            }
        }

    }
}
