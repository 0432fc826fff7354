/*
 * Holds eight static tables of 26 integers, cycle counts and Perman values per day, month, year
 * and life, shared by every instance; Set methods write one slot, Get methods hand out whole
 * arrays, and a shared flag records whether SetReady was called.
 */
using System.Windows.Forms;
using System.Linq.Expressions;

namespace belberia
{
    public class LoadedDataContainer
    {
        //GIORNALIERO
        static int[] numCicliGiorno; //da 0 a 24 ore
        //MENSILE
        static int[] numCicliMese;  //da 0 a 24 giorni
        //ANNUALE
        static int[] numCicliAnno;//da 0 a 24 mesi
        //VITA
        static int[] numCicliVita; //da 0 a 24 anni
        static int[] PermanGiorno ; //da 0 a 24 ore
        static int[] PermanMese;  //da 0 a 24 giorni
        static int[] PermanAnno;//da 0 a 24 mesi
        static int[] PermanVita; //da 0 a 24 anni

        /// <summary>
        /// Starts false, and the shown code only ever sets it to true, never back.
        /// </summary>
        static bool dataReady;

        /// <summary>
        /// Runs once before the class is first used, so the arrays exist before any instance method
        /// touches them; valid indices are 0 to 25.
        /// </summary>
        static LoadedDataContainer()
        {
            numCicliGiorno = new int[26];
            numCicliMese = new int[26];
            numCicliAnno = new int[26];
            numCicliVita = new int[26];
            PermanGiorno = new int[26];
            PermanMese = new int[26];
            PermanAnno = new int[26];
            PermanVita = new int[26];
            for (int i = 0; i < 26; i++)
            {
                numCicliGiorno[i] = 0;
                numCicliMese[i] = 0;
                numCicliAnno[i] = 0;
                numCicliVita[i] = 0;
                PermanGiorno[i] = 0;
                PermanMese[i] = 0;
                PermanAnno[i] = 0;
                PermanVita[i] = 0;
            }
            dataReady = false;
        }

        /// <summary>
        /// Holds no state of its own, so two instances see the same arrays and flag.
        /// </summary>
        public LoadedDataContainer()
        {
        }

        public void SetReady() { dataReady = true; }
        public bool Ready() { return dataReady; }

        /// <summary>
        /// Writes slot i directly; an i outside 0..25 throws IndexOutOfRangeException, as in every
        /// setter below.
        /// </summary>
        public void SetnumCicliGiorno(int val, int i) { numCicliGiorno[i] = val; }
        /// <summary>
        /// Returns the live shared array, not a copy, so writes through the result change what
        /// every instance sees.
        /// </summary>
        public int[] GetnumCicliGiorno() { return numCicliGiorno; }

        public void SetnumCicliMese(int val, int i) { numCicliMese[i] = val; }
        public int[] GetnumCicliMese() { return numCicliMese; }

        public void SetnumCicliAnno(int val, int i) { numCicliAnno[i] = val; }
        public int[] GetnumCicliAnno() { return numCicliAnno; }

        public void SetnumCicliVita(int val, int i) { numCicliVita[i] = val; }
        public int[] GetnumCicliVita() { return numCicliVita; }

        public void SetPermanGiorno(int val, int i) { PermanGiorno[i] = val; }
        public int[] GetPermanGiorno() { return PermanGiorno; }

        public void SetPermanMese(int val, int i) { PermanMese[i] = val; }
        public int[] GetPermanMese() { return PermanMese; }

        public void SetPermanAnno(int val, int i) { PermanAnno[i] = val;}
        public int[] GetPermanAnno() { return PermanAnno; }

        /// <summary>
        /// Example: SetPermanVita(5, 3) stores 5 in PermanVita[3], readable as GetPermanVita()[3]
        /// from any instance.
        /// </summary>
        public void SetPermanVita(int val, int i) { 
            PermanVita[i] = val;
        }
        public int[] GetPermanVita() { return PermanVita; }
    }
}
