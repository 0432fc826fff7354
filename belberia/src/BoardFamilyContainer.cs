using System;
using System.Windows.Forms;
using System.Xml;

namespace belberia
{
    /// <summary>
    /// Loads all board properties once at construction and tracks the selected board.
    /// </summary>
    public class BoardFamilyContainer
    {
        public BoardPropertiesTree boardTree;
        public BoardPropertiesObject currentBoard;
        private static bool initCompleted = false;
        public string foundBoard;
        public BoardInterfaceTree boardInterfaceTree;


        public BoardFamilyContainer()
        {
            // Relative path, resolved against the process working directory.
            const string FILENAME = @"Flash/BoardProperties.txt";
            XmlDocument xmlDoc = new XmlDocument();
            // No external DTDs or entities are fetched while loading.
            xmlDoc.XmlResolver = null;
            XmlNode mainBoards;
            XmlNodeList boardsList;

            boardTree = new BoardPropertiesTree();

            // A missing file or a missing Boards node lands in the catch; boards added before the
            // failure stay in the tree.
            try
            {
                // Read XML file
                xmlDoc.Load(FILENAME);

                // Find Board Node and its list of Boards Nodes
                mainBoards = xmlDoc.DocumentElement.SelectSingleNode("Boards");
                boardsList = mainBoards.ChildNodes;

                // Add applications to tree container
                foreach (XmlNode boardNode in boardsList)
                {
                    boardTree.AddLeaf(new BoardPropertiesObject(boardNode));
                }

                foundBoard = "XML: scan board properties";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                foundBoard = "error: scan board properties";
            }

            // Set even after a failed load, and static, so it only says that loading was
            // attempted.
            initCompleted = true;
        }

        // SET_CURRENT_PROP_DATAVJ receives from both places (after get and after set)
        public void SetCurrentBoardPropertiesInit(string key)
        {
            // The special key selects Ax33Mob when Ax33B is neither audible nor visible.
            if (key.Equals("AX33_HardwareOption_Special1"))
            {
                BoardPropertiesObject ax33mob = boardTree.GetBoard("Ax33Mob");
                BoardPropertiesObject ax33b = boardTree.GetBoard("Ax33B");

                if (ax33b.Audible == false && ax33b.Visible == false)
                {
                    currentBoard = ax33mob;
                }
                else
                {
                    currentBoard = ax33b;
                }
            }
            else
            {
                currentBoard = boardTree.GetBoard(key);
            }
        }


        public bool IsInitCompleted() {
            return initCompleted;
        }


        public void SetCurrentBF(string key)
        {
            // Exact, case-sensitive match. The "TELIT" returned by GetCurrentBF does not map back
            // to Telit here.
            if ("Telit" == key)
            {
                HandlingPackJobQueue.bfCurrent = SignalPackControl.tBoardFamily.Telit;
            }
            else
            {
                HandlingPackJobQueue.bfCurrent = SignalPackControl.tBoardFamily.default_bf;
            }
        }


        public string GetCurrentBF()
        {
            if (SignalPackControl.tBoardFamily.Telit == HandlingPackJobQueue.bfCurrent)
            {
                return "TELIT";
            }
            return "default";
        }


        public bool DataloggerAvailable()
        {
            return true;
        }

        /// <summary>
        /// A flag (e.g. STATIONARY) of the board that device panel dp serves: the board
        /// properties hold no flags, so "NO".
        /// </summary>
        public string GetFlags(string dp, string flag)
        {
            return "NO";
        }

        /// <summary>
        /// The rate of the current board's messages in 100 kbaud (1.152 for 115200), the
        /// default board's when none is chosen.
        /// </summary>
        public double GetMsgBaudRate(string dp)
        {
            return (currentBoard != null ? currentBoard.baudRate : 115200) / 100000.0;
        }

        /// <summary>
        /// What separates the lines of an answer of the current board (its read terminator);
        /// null (a line end) when none is chosen.
        /// </summary>
        public string GetReadingSectionDP(string dp, string section)
        {
            return currentBoard != null ? currentBoard.readParTermination : null;
        }

        /// <summary>
        /// Minutes between two checks of a device panel's board: the board properties give
        /// none, so 1.
        /// </summary>
        public double GetRefreshIntervalMin(string dp)
        {
            return 1;
        }
    }
}
