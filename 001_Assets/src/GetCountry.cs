using UnityEngine;

// The country lookup on the Dataspin object; the files hold it only as a field.
public class GetCountry : MonoBehaviour
{
}
