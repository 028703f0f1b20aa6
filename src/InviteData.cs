/*
 * Holds a list of invites, each a friend string stamped with local creation time.
 */
using System;
using System.Collections.Generic;

public class InviteList
{
    public List<Invite> invite = new List<Invite>();
}

public class Invite
{
    public string invite_friend;
    public DateTime invite_time = DateTime.Now;
}
