using System;
using System.IO;

/// <summary>
/// Sound File Parser class.
/// loading *.bms(Binary Music Sheet) File Format.
/// </summary>
public class SFParser
{
	public SFParser()
	{
	}

	/// <summary>
	/// Loads the SF data from a file.
	/// </summary>
	/// <returns><c>true</c>, if SF data was loaded, <c>false</c> otherwise.</returns>
	/// <param name="filePath">File path.</param>
	/// <param name="noteSheet">Note sheet.</param>
	public bool LoadSFData ( string filePath, ref NoteSheet noteSheet )
	{
		/* === Read File === */
		FileInfo f = new FileInfo(filePath);
		BinaryReader br = new BinaryReader( f.OpenRead() );
	
		// Parsing reads the stream to the end of all difficulties and closes the reader itself on
		// both success and version mismatch.
		return ParseSF( ref br, ref noteSheet );
	}

	/// <summary>
	/// Loads the BMS data.
	/// </summary>
	/// <returns><c>true</c>, if BMS data was loaded, <c>false</c> otherwise.</returns>
	/// <param name="bytes">Data.</param>
	/// <param name="noteSheet">Note sheet.</param>
	public bool LoadSFData ( ref byte[] bytes, ref NoteSheet noteSheet )
	{
		/* === Read File === */
		MemoryStream mem = new MemoryStream(bytes);
		BinaryReader br = new BinaryReader(mem);
	
		return ParseSF( ref br, ref noteSheet );
	}


	/// <summary>
	/// Parses the SF.
	/// </summary>
	/// <returns><c>true</c>, if SF was parsed, <c>false</c> otherwise.</returns>
	/// <param name="br">Br.</param>
	/// <param name="noteSheet">Note sheet.</param>
	private bool ParseSF( ref BinaryReader br, ref NoteSheet noteSheet )
	{
		/* === Check Version === */
		byte bVersion = br.ReadByte();
		// Only version byte 0xF is accepted; any other value closes the reader and returns false
		// before the note sheet is touched.
		if(bVersion != 0xF)
		{
			GlobalData.Notice( "!!! Unmatched BMS File Version !!!" );
			br.Close();
			return false;
		}

		short screenSize = br.ReadInt16();
		{
			// The stored short is divided by 1000, so a raw 1500 becomes 1.5.
			noteSheet._screenSize = (float)screenSize / 1000.0f;
		}

		/* === Load Beat(Beats per Second) === */
		br.ReadInt16();
		float rBPS = br.ReadSingle();
		noteSheet._BPS = rBPS;
		// BPM is derived as 60 / BPS * 1000, so a stored 500.0 gives 120 BPM; a stored 0 yields
		// infinity rather than an exception.
		noteSheet.bpm = 60.0f / rBPS * 1000.0f;
		GlobalData.Notice(noteSheet.bpm + " BPM Loaded");

		/* === 1 Beat Time === */
		noteSheet._beatTime = ( noteSheet.bpm / 60000.0f );

		/* === Total Beat === */
		noteSheet._totalBeat = br.ReadInt32();
		// Total time in seconds is total beats times seconds per beat, e.g. 64 beats at 120 BPM gives 32.
		noteSheet.duration = noteSheet._totalBeat * (60.0f / noteSheet.bpm);

		/* === Read Nodes === */
		for ( int difficulty = 0; difficulty < (int)EKeyNoteDifficulty.Max; ++difficulty )
		{
			// Every difficulty holds exactly _totalBeat nodes, read back to back, so a file
			// written with a different count misaligns every following read.
			for ( int nHitSec = 0; nHitSec < noteSheet._totalBeat; ++nHitSec )
			{
				KeyNoteNode keyNoteNode = new KeyNoteNode();
				keyNoteNode.beat = nHitSec;

				keyNoteNode.type = (EType)br.ReadByte();
				keyNoteNode.signature = br.ReadByte();
				// Each node record is type byte, flag byte and a short note count; a zero or
				// negative count reads no notes.
				short nMaxNoteCount = br.ReadInt16();

				for (int nNoteCount = 0; nNoteCount < nMaxNoteCount; ++nNoteCount)
				{
					KeyNote keynote = new KeyNote();
					keynote.tick = (int)br.ReadByte();
					keynote.keyNoteType = (EKeyNoteType)br.ReadByte();
					keynote.lane = br.ReadByte();
					keynote.soundIndex = br.ReadInt32();

					// This value is read only to keep the stream aligned; each note record is 15
					// bytes in all.
					br.ReadInt32();
					keynote._extra = br.ReadInt32();

					keyNoteNode.AddKeyNote((EKeyNoteDifficulty)difficulty, keynote);
				}
				// The difficulty is assigned after the notes are added and before the node is
				// handed to the sheet, which keys it by this value.
				keyNoteNode.difficulty = (EKeyNoteDifficulty)difficulty;

				noteSheet.AddNode(keyNoteNode.difficulty, keyNoteNode);
			}
		}

		br.Close ();

		return true;
	}
}
