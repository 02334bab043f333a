/*
 * Holds a named list of action objects. group keeps the caller's list itself rather than a copy,
 * so the Clear in upgroup also empties that list.
 */
using System;
using System.Collections.Generic;

namespace Repetrel
{
    [Serializable()]
    public class GroupActionObject : ActionObject
    {
        public List<ActionObject> actionObjects = new List<ActionObject>();
        public GroupActionObject()
        {
            actionType = ActionType.Group;
        }
        public void group(string groupname, List<ActionObject> objs)
        {
            this.TEXT = groupname;
            actionObjects.Clear();
            actionObjects = objs;
        }
        public void upgroup()
        {
            actionObjects.Clear();
        }
    }
}
