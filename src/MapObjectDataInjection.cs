using UnityEngine;

public class MapObjectDataInjection : MonoBehaviour
{
}
