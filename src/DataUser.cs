/*
 * Holds a user's id and name as two settable strings; the parameterless constructor leaves both
 * null.
 */
using UnityEngine;

public class DataUser
{
    public DataUser()
    {
        this.UserId = null;
        this.UserName = null;
    }
    public DataUser(
        string userId,
        string userName
        )
    {
        this.UserId = userId;
        this.UserName = userName;
    }
    public string UserId { get; set; }
    public string UserName { get; set; }
}
