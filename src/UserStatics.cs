/*
 * Holds the signed-in user's details as static observables shared by the whole program: code reads
 * or writes Value, and every handler on Updated runs right after each write, so views can refresh
 * when a field such as realMoney changes. isFirstUser is a plain field and raises nothing.
 */
using System;
using UnityEngine;

// The logged-in user's details, each a value that tells when it changes.
public static class UserStatics
{
    public class Observable<T>
    {
        private T value;

        /// <summary>
        /// Handlers get no arguments; they read Value for the new one.
        /// </summary>
        public event Action Updated;

        // An unset value reads as its type's default (null, or 0).
        public T Value
        {
            get { return value; }
            set
            {
                this.value = value;
                // Fires on every set, even when the value is unchanged, and runs the handlers
                // before the setter returns.
                if (Updated != null)
                    Updated();
            }
        }
    }

    public static readonly Observable<int> userId = new Observable<int>();
    public static readonly Observable<string> username = new Observable<string>();
    public static readonly Observable<double> realMoney = new Observable<double>();
    public static readonly Observable<Sprite> avatarSprite = new Observable<Sprite>();
    public static readonly Observable<int> avatarId = new Observable<int>();
    public static readonly Observable<string> firstName = new Observable<string>();
    public static readonly Observable<string> lastName = new Observable<string>();
    public static readonly Observable<string> message = new Observable<string>();
    public static readonly Observable<int> signUpCancelId = new Observable<int>();
    public static readonly Observable<string> loginId = new Observable<string>();
    public static readonly Observable<string> LoginUsing = new Observable<string>();
    public static readonly Observable<string> Email = new Observable<string>();
    public static readonly Observable<string> userFbFirstName = new Observable<string>();
    public static readonly Observable<string> userFbLastName = new Observable<string>();

    public static int isFirstUser;
}
