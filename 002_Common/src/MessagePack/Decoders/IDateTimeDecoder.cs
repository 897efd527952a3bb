/*
 * Decodes a DateTime at offset; readSize reports bytes consumed.
 */
using System;

namespace MessagePack.Decoders
{
	internal interface IDateTimeDecoder
	{
		DateTime Read(byte[] bytes, int offset, out int readSize);
	}
}
