/*
 * Plain data holder for another user's id, name, grade and division.
 */
using UnityEngine;
using System;

public class OtherUser {

    public int UserId;
    public String UserName;
    public int UserGrade;
    public int UserDivision;
}
