using System;

namespace belberia
{
	/// Classe container di appoggio per ogni stringa di messaggio.
	[Serializable]
	public class TerminalMsg
	{
		/// Messaggio in transito.
		public string			testoRaw;
		
		/// Modo di visualizzazione.
		public tDisplayMode		dmode;
		
		/// Direzione di comunicazione.
		public tDirectionOnSerial	dir;

		// La timbratura di sistema di questo opportuno Constructor
		// nel collegamento con il relativo evento.
		public long				ticks;

		/// Evento del messaggio.
		public TerminalEvent	evt;

		/// Lunghezza del display quando il messaggio parte.
		public int				DisplayBufferSize;

		/// This Type is used only during the acquisition
		/// at the serial port. Its is then copied in
		/// dmessage as a string.
		/// \brief class used for collecting messages from the sender.
		public TerminalMsg()
		{
		}

		public TerminalMsg(string testo, tDisplayMode mode, tDirectionOnSerial direction, long t)
		{
			testoRaw = testo;
			dmode = mode;
			dir = direction;
			ticks = t;
			evt = TerminalEvent.Display;
		}
	}
}
