/*
 * Holds the ordered node objects of one path, read by MapController.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Map
{
    public class LineController : MonoBehaviour
    {

        public List<GameObject> listNode = new List<GameObject>();
    }
}
