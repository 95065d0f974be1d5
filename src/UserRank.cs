/*
 * Declares UserRank as an empty class with no fields or methods.
 */
using UnityEngine.Events;

public class UserRank  {

}
