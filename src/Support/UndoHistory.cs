// Replaces the program's own undo history (ActionObjectHistory, UndoRedoAction, ObjectLog), which
// no file held: the composer's record of ADD, REMOVE and POSITION changes, written from
// ProjectComposer.Fields.cs, ProjectComposer.NodesAndViews.cs and ProjectComposer.OffsetsAndHistory.cs.
using System.Collections.Generic;

namespace Repetrel
{
    /// <summary>
    /// One tree node and its "x,y,z,rx,ry,rz,sx,sy,sz" parameter string at the time of the entry.
    /// </summary>
    public class ObjectLog
    {
        public ActionObjectTreeNode node;
        public string values;
    }

    /// <summary>
    /// One history entry: what kind of change it records and the logged nodes.
    /// </summary>
    public class UndoRedoAction
    {
        public UndoRedoType Type = UndoRedoType.POSITION;
        public List<ObjectLog> objectLogs = new List<ObjectLog>();
    }

    /// <summary>
    /// The entries in the order they were pushed. CurrentPos is the index of the newest entry
    /// that is in effect: -1 when there is none, and lower than Size - 1 after undo, when the
    /// entries above it are the ones redo can apply again. The composer moves CurrentPos itself
    /// as it undoes and redoes.
    /// </summary>
    public class ActionObjectHistory
    {
        private readonly List<UndoRedoAction> actions = new List<UndoRedoAction>();

        public int CurrentPos { get; set; } = -1;

        public int Size { get { return actions.Count; } }

        /// <summary>
        /// Adds an entry after CurrentPos. Entries above CurrentPos, which an undo left for redo,
        /// are dropped first, since they no longer follow from the state being recorded.
        /// </summary>
        public void push(UndoRedoAction action)
        {
            int keep = CurrentPos + 1;
            if (keep < 0) keep = 0;
            if (keep < actions.Count)
                actions.RemoveRange(keep, actions.Count - keep);
            actions.Add(action);
            CurrentPos = actions.Count - 1;
        }

        /// <summary>
        /// The entry at index, or null outside the history (undo asks for index -1 at the start).
        /// </summary>
        public UndoRedoAction GetAction(int index)
        {
            if (index < 0 || index >= actions.Count) return null;
            return actions[index];
        }

        /// <summary>
        /// Forgets a deleted node: its logs leave every entry. The entries themselves stay, even
        /// when empty, because undo and redo step over them in before/after pairs.
        /// </summary>
        public void Remove(ActionObjectTreeNode node)
        {
            foreach (UndoRedoAction action in actions)
                action.objectLogs.RemoveAll(log => log.node == node);
        }
    }
}
