/*
 * Carries a board's properties object to event handlers. The parameterless constructor starts with
 * a new empty properties object, so GetBoardFamily returns null only when null was passed in or
 * set.
 */
using System;


namespace belberia
{
    public class BoardFamilyEventArgs : EventArgs
    {
        private BoardPropertiesObject currentBF;


        public BoardFamilyEventArgs(BoardPropertiesObject bf)
        {
            currentBF = bf;
        }


        public BoardFamilyEventArgs()
        {
            currentBF = new BoardPropertiesObject();
        }


        public void SetBoardfamily(BoardPropertiesObject bf)
        {
            currentBF = bf;
        }


        public BoardPropertiesObject GetBoardFamily()
        {
            return currentBF;
        }
    }
}
