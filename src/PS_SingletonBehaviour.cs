/*
 * Gives each MonoBehaviour type T one static Instance, found in the scene on first read and then
 * cached.
 */
using UnityEngine;


public class PS_SingletonBehaviour<T>: MonoBehaviour
where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance==null)
            {
                instance= (T)FindObjectOfType(typeof(T));
            }

            return instance;
        }
    }
}
