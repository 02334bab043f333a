/*
 * Converts between a WinForms tree of ActionObjectTreeNode items and a serializable mirror made of
 * SerializableTreeNode objects, and copies the files those nodes refer to into a per-project
 * folder. On save, convertTreeNodeCollection snapshots each top-level node, then
 * SerializeTreeNodes walks each subtree depth-first. Each node with an action object keeps its
 * source path in originalFullFileName and gets a project-folder path in fileName from
 * ProjectFileName. CopyFilesToProjectDirectory copies each source to that name, so it needs a
 * collection made by convertTreeNodeCollection. On load, getTreeViewFromSerializableTreeCollection
 * rebuilds live nodes through getActionObjectTreeNode and addChildNodes, and every save shares the
 * static projectFileSources map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace Repetrel
{
    [Serializable]
    public class SerializableTreeCollection
    {
        /// <summary>
        /// Wraps the private InstallationPath field, which starts as "c:\repetrel"; the static
        /// InstallationProjectPath below is not derived from it.
        /// </summary>
        public string InstallPath
        {
            get { return InstallationPath; }
            set { InstallationPath = value; }
        }

        /// <summary>
        /// Three GetParent steps climb up from the executable: "C:\A\B\bin\app.exe" gives
        /// "C:\A\B\bin", then "C:\A\B", then "C:\A", so projects go under "C:\A\RepetrelProjects".
        /// It is computed once, when the type is first used; if the climb passes the drive root,
        /// GetParent returns null and the type initializer throws.
        /// </summary>
        public static string InstallationProjectPath = Directory.GetParent(Directory.GetParent(Directory.GetParent(Application.ExecutablePath).FullName).FullName).FullName + "\\RepetrelProjects";


        /// <summary>
        /// Top-level saved nodes, in the same order as the TreeNodeCollection they came from;
        /// convertTreeNodeCollection depends on that order when it pairs them by index.
        /// </summary>
        public List<SerializableTreeNode> children = new List<SerializableTreeNode>();
        public string hotHeadSettings = "";
		private string InstallationPath = "c:\\repetrel";


		public SerializableTreeCollection()
        {
        }

        /// <summary>
        /// Builds a new TreeView from the saved nodes. An entry for which getActionObjectTreeNode
        /// returns null, such as CNCFile, is skipped together with its whole subtree. Nodes[Count -
        /// 1] is always the node just added, so the steps after Add all edit that same node.
        /// </summary>
        public TreeView getTreeViewFromSerializableTreeCollection()
        {
            TreeView treeView = new TreeView();

            foreach (SerializableTreeNode node in children)
            {
                ActionObjectTreeNode actionObjectTreeNode = node.getActionObjectTreeNode();
                if (actionObjectTreeNode == null)
                {
                    continue;
                }
                treeView.Nodes.Add(actionObjectTreeNode);
                // Project nodes keep the label getActionObjectTreeNode gave them, and other nodes
                // take their action object's TEXT. After that, the node type is reset from
                // getTreeNodeType, so a node with no action object ends up as Project.
                if (actionObjectTreeNode.ACTIONOBJECT != null)
                {
                    if (actionObjectTreeNode.TREENODETYPE != TreeNodeType.Project)
                        treeView.Nodes[treeView.Nodes.Count - 1].Text = actionObjectTreeNode.ACTIONOBJECT.TEXT;
                }
                ((ActionObjectTreeNode)treeView.Nodes[treeView.Nodes.Count - 1]).TREENODETYPE = getTreeNodeType(actionObjectTreeNode.ACTIONOBJECT);
                if (node.children != null)
                {
                    addChildNodes(node.children, (ActionObjectTreeNode)treeView.Nodes[treeView.Nodes.Count - 1]);
                }
            }
            return treeView;
        }

        /// <summary>
        /// Adds each rebuilt child under parentNode and recurses depth-first. Child nodes get their
        /// recipe strings copied again from storedPrinterSettings, all nine slots with no length
        /// check, so that array must hold at least nine entries. Unlike the top level, their node
        /// type is not reset from getTreeNodeType here.
        /// </summary>
        public void addChildNodes(List<SerializableTreeNode> listOfNodes, ActionObjectTreeNode parentNode)
        {
            foreach (SerializableTreeNode node in listOfNodes)
            {
                ActionObjectTreeNode actionObjectTreeNode = node.getActionObjectTreeNode();
                if (actionObjectTreeNode == null)
                {
                    continue;
                }
                if (actionObjectTreeNode.ACTIONOBJECT != null)
                {
                    actionObjectTreeNode.ACTIONOBJECT.RECIPEPRINT = node.storedPrinterSettings[0];
                    actionObjectTreeNode.ACTIONOBJECT.RECIPEPRINTER = node.storedPrinterSettings[1];
                    actionObjectTreeNode.ACTIONOBJECT.RECIPEHEAD1 = node.storedPrinterSettings[2];
                    actionObjectTreeNode.ACTIONOBJECT.RECIPEHEAD2 = node.storedPrinterSettings[3];
                    actionObjectTreeNode.ACTIONOBJECT.RECIPEHEAD3 = node.storedPrinterSettings[4];
                    actionObjectTreeNode.ACTIONOBJECT.RECIPEHEAD4 = node.storedPrinterSettings[5];
                    actionObjectTreeNode.ACTIONOBJECT.RECIPEHEAD5 = node.storedPrinterSettings[6];
					actionObjectTreeNode.ACTIONOBJECT.PRERECIPEFORGCODE = node.storedPrinterSettings[7];
					actionObjectTreeNode.ACTIONOBJECT.POSTRECIPEFORGCODE = node.storedPrinterSettings[8];
				}
				parentNode.Nodes.Add(actionObjectTreeNode);
                if (node.children != null)
                {
                    addChildNodes(node.children, actionObjectTreeNode);
                }
            }
        }


        /// <summary>
        /// A null object, or an action type with no case here such as STEPFIle, falls back to
        /// Project; BitMap and Picture both map to Photo.
        /// </summary>
        public static TreeNodeType getTreeNodeType(ActionObject nodeToAdd)
        {
            if (nodeToAdd == null) return TreeNodeType.Project;
            switch (nodeToAdd.actionType)
            {
                case ActionType.DrillFile:
                    return TreeNodeType.Drl;
                case ActionType.DrillGroup:
                    return TreeNodeType.DrlGroup;
                case ActionType.DXFFile:
                    return TreeNodeType.DXF;
                case ActionType.Gcode:
                    return TreeNodeType.GCode;
                case ActionType.PLYFile:
                    return TreeNodeType.PLY;
                case ActionType.STLFile:
                    return TreeNodeType.STL;
                case ActionType.Text:
                    return TreeNodeType.Text;
                case ActionType.Project:
                    return TreeNodeType.Project;
                case ActionType.TextMessage:
                    return TreeNodeType.TextMessage;
                case ActionType.HyBitmap:
                    return TreeNodeType.HyBMP;
                case ActionType.BitMap:
                    return TreeNodeType.Photo;
                case ActionType.CNCFile:
                    return TreeNodeType.CNC;
                case ActionType.Gerber:
                    return TreeNodeType.Gerber;
                case ActionType.Email:
                    return TreeNodeType.EMail;
				case ActionType.Picture:
                    return TreeNodeType.Photo;
                case ActionType.Shell:
                    return TreeNodeType.Shell;
                case ActionType.PickPlace:
                    return TreeNodeType.PickPlace;
                case ActionType.ToolAction:
                    return TreeNodeType.MillToolPath;
                case ActionType.PointCloud:
                    return TreeNodeType.PointCloud;
                case ActionType.SVG:
                    return TreeNodeType.SVG;
                case ActionType.SVGFolder:
                    return TreeNodeType.SVGFolder;
            }
            return TreeNodeType.Project;
        }




        /// <summary>
        /// Works in two passes. The first makes one entry per top-level node and claims its project
        /// file name, so top-level files get the plain names before any child file of the same
        /// name. The second pairs stmp.children[i] with Nodes[i] by index and serializes each
        /// subtree. Every item in Nodes must be an ActionObjectTreeNode, or the foreach cast throws
        /// InvalidCastException.
        /// </summary>
        public static SerializableTreeCollection convertTreeNodeCollection(TreeNodeCollection Nodes, string _projectName)
        {
			SerializableTreeCollection stmp = new SerializableTreeCollection();
			// Restarts name numbering for this save; without the reset, names claimed in an
			// earlier save would push this save's files onto numbered names.
			projectFileSources.Clear();

			foreach (ActionObjectTreeNode node in Nodes) //copy instead of pointers.
            {
                SerializableTreeNode mainNode = new SerializableTreeNode(node);

                if (node.ACTIONOBJECT != null)
                {
                    // The constructor put the action object's full path in fileName, so it is kept
                    // here as the copy source before fileName is replaced by the project-folder
                    // path.
                    mainNode.originalFullFileName = mainNode.fileName;
                    mainNode.fileName = ProjectFileName(_projectName, node.ACTIONOBJECT.fullFileName);
                }
                stmp.children.Add(mainNode);
            }

            int i = 0;
			foreach (SerializableTreeNode mainNode in stmp.children)
			{
				SerializeTreeNodes(mainNode, (ActionObjectTreeNode)Nodes[i], _projectName);
				i++;
			}

			return stmp;
        }





	
		/// <summary>
		/// The project folder's file names given out so far in this save, each with its source.
		/// </summary>
		private static Dictionary<string, string> projectFileSources = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Where a source file is saved in the project folder. For example, project "Job.hyproj"
		/// and source "D:\parts\a.drl" give InstallationProjectPath + "\Job\a.drl". A file of the
		/// same name from another folder gets a number, as "a_1.drl", so it doesn't overwrite the
		/// first.
		/// </summary>
		private static string ProjectFileName(string _projectName, string sourceFile)
		{
			string name = Path.GetFileName(sourceFile);
			string source;
			// The loop stops at a free name, or at a name already held by this same source, which
			// then gets its earlier name back. Names compare without regard to case but sources
			// compare exactly, so "D:\parts\a.drl" and "D:\Parts\a.drl" count as two sources. A
			// third source with the same file name tries "a_1.drl", which is taken, and then
			// "a_2.drl".
			for (int n = 1; projectFileSources.TryGetValue(name, out source) && source != sourceFile; n++)
				name = Path.GetFileNameWithoutExtension(sourceFile) + "_" + n + Path.GetExtension(sourceFile);
			projectFileSources[name] = sourceFile;
			// Only the project name's extension is removed, so "Job.hyproj" gives the folder
			// "Job".
			return InstallationProjectPath + "\\" + Path.GetFileNameWithoutExtension(_projectName) + "\\" + name;
		}

		/// <summary>
		/// projectName is used exactly as given, so it must be the bare name, such as "Job", for
		/// the copies to land in the same folder that ProjectFileName wrote into each fileName.
		/// </summary>
		public static void CopyFilesToProjectDirectory(SerializableTreeCollection treeCollection, string projectName)
		{
			string projectFileDirectory = InstallationProjectPath + "\\" + projectName + "\\";
			CopyFilesToProjectDirectory(treeCollection, projectName, projectFileDirectory);
		}

		/// <summary>
		/// The directory is joined to file names by plain concatenation, so it must end with a
		/// separator, as the overload above ensures. Only the file-name part of each node's
		/// fileName is used, so the copies always land in this directory.
		/// </summary>
		public static void CopyFilesToProjectDirectory(SerializableTreeCollection treeCollection, string projectNamestring, string projectFileDirectory)
		{
			if (!Directory.Exists(projectFileDirectory))
			{
				Directory.CreateDirectory(projectFileDirectory);
			}

			foreach (SerializableTreeNode node in treeCollection.children)
			{
				CopyFilesToProjectDirectory(node, projectFileDirectory);
			}
		}

		/// <summary>
		/// Copies this node's source file, overwriting any existing file, then recurses into the
		/// children. A node with no originalFullFileName, such as a project node, copies nothing. A
		/// missing source makes File.Copy throw, which stops all the remaining copies.
		/// </summary>
		private static void CopyFilesToProjectDirectory(SerializableTreeNode node, string projectDirectory)
		{
			if (!String.IsNullOrEmpty(node.originalFullFileName))
			{
				File.Copy(node.originalFullFileName, projectDirectory + Path.GetFileName(node.fileName), true);
			}

			if (node.children != null)
			{
				foreach (SerializableTreeNode child in node.children)
				{
					CopyFilesToProjectDirectory(child, projectDirectory);
				}
			}
		}




		/// <summary>
		/// Fills _mainNode's nextNode and children from the live node and recurses, so project file
		/// names are claimed in pre-order. The trace region calls Equals on RECIPEPRINT, so a node
		/// with an action object must have a non-null RECIPEPRINT, or a NullReferenceException ends
		/// the save.
		/// </summary>
		private static void SerializeTreeNodes(SerializableTreeNode _mainNode, ActionObjectTreeNode actionObjectTreeNode, string _projectName)
        {

            #region set recipe fileAltar
            if (actionObjectTreeNode.ACTIONOBJECT != null)
            {
                if (!actionObjectTreeNode.ACTIONOBJECT.RECIPEPRINT.Equals(""))
                {
                    Trace.WriteLine("actionObjectTreeNode.ACTIONOBJECT.RECIPEPRINT = " + actionObjectTreeNode.ACTIONOBJECT.RECIPEPRINT);
                    Trace.WriteLine("serialize hit");
                }

            }
            #endregion

            // Only a following sibling is stored as nextNode, and only one level deep; nothing
            // from its own subtree or later siblings is saved with it. Its file name is rewritten
            // only when it carries an action object.
            if (actionObjectTreeNode.NextNode != null)//for brushing system.
            {
                // The sibling is also serialized on its own, and because its source path matches,
                // ProjectFileName gives it the same name both times.
                _mainNode.nextNode = new SerializableTreeNode((ActionObjectTreeNode)actionObjectTreeNode.NextNode);
                if (((ActionObjectTreeNode)actionObjectTreeNode.NextNode).ACTIONOBJECT != null)
                {
                    _mainNode.nextNode.originalFullFileName = _mainNode.nextNode.fileName;
                    _mainNode.nextNode.fileName = ProjectFileName(_projectName, ((ActionObjectTreeNode)actionObjectTreeNode.NextNode).ACTIONOBJECT.fullFileName);
                }
            }
            // With no child nodes, children keeps the empty list from the constructor instead of
            // becoming null.
            if (actionObjectTreeNode.Nodes.Count > 0)
            {
                _mainNode.children = new List<SerializableTreeNode>();

                foreach (ActionObjectTreeNode node in actionObjectTreeNode.Nodes)
                {
                    SerializableTreeNode stn = new SerializableTreeNode(node);
                    stn.originalFullFileName = stn.fileName;
                    // A child's action object is read with no null check, unlike at the top level,
                    // so every node below the top level must carry one.
                    stn.fileName = ProjectFileName(_projectName, node.ACTIONOBJECT.fullFileName);
                    _mainNode.children.Add(stn);
                    SerializeTreeNodes(stn, node, _projectName);
                }
            }
        }



    }


}
