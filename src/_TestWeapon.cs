/*
 * Holds projectile and speed settings, speed defaulting to 20, and on Start keeps the application
 * running in background.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class _TestWeapon : MonoBehaviour
{
    public Rigidbody projectile;
    public int speed;
    public int test1;
    public _TestWeapon()
    {
        speed = 20;
        test1 = 0;
    }

    public void Start()
    {
        // Keeps the game updating while its window lacks focus.
        Application.runInBackground = true;
    }

    public void Update()
    {
    }

    public void Main()
    {
    }
}
