/*
 * Protobuf message types nested under ShotResult.Types, each carrying a frame count, serials, an
 * index and either a damage value or a Vector2 position. Values flow in through
 * MergeFrom(CodedInputStream) or MergeFrom(other), and out through CalculateSize and WriteTo,
 * which must agree byte for byte. Every scalar follows proto3 rules: zero means unset, so it is
 * neither written nor merged over an existing value. Tags the reader does not recognise go into
 * _unknownFields and are written back after the known fields. The static _parser in each type
 * builds an empty instance and then fills it through MergeFrom(CodedInputStream).
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using System.Diagnostics;

namespace Dratavex.Network.Protocol;

public sealed partial class ShotResult : IMessage<ShotResult>, IMessage, IEquatable<ShotResult>, IDeepCloneable<ShotResult>{
	public static partial class Types
	{
		public sealed partial class SlingActionActivateInfo : IMessage<SlingActionActivateInfo>, IMessage, IEquatable<SlingActionActivateInfo>, IDeepCloneable<SlingActionActivateInfo>
		{
			/// <summary>
			/// Sums, for each non-zero field, one tag byte plus the varint length of its value. For
			/// example, FrameCount 300 gives 1 + 2 = 3 and TargetSerial 5 gives 1 + 1 = 2, so the
			/// total is 5 bytes before any unknown fields.
			/// </summary>
			[DebuggerNonUserCode]
			public int CalculateSize()
			{
				int num = 0;
				// A zero value is skipped here for the same reason WriteTo skips it, so the
				// computed size matches the bytes actually written.
				if (FrameCount != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(FrameCount);
				}
				if (TargetSerial != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(TargetSerial);
				}
				// Unknown fields kept from an earlier parse count toward the size because WriteTo
				// re-emits them.
				if (_unknownFields != null)
				{
					num += _unknownFields.CalculateSize();
				}
				return num;
			}

			/// <summary>
			/// Copies only the non-zero fields of other, so merging a message whose TargetSerial is
			/// 0 leaves this instance's TargetSerial unchanged.
			/// </summary>
			[DebuggerNonUserCode]
			public void MergeFrom(SlingActionActivateInfo other)
			{
				// A null argument is a no-op rather than an error.
				if (other != null)
				{
					if (other.FrameCount != 0)
					{
						FrameCount = other.FrameCount;
					}
					if (other.TargetSerial != 0)
					{
						TargetSerial = other.TargetSerial;
					}
					// Unknown fields from both messages are combined, so fields neither side
					// understands survive the merge.
					_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
				}
			}

			/// <summary>
			/// Reads tags until ReadTag returns 0 at the end of the input; if a field occurs twice,
			/// the later value overwrites the earlier one.
			/// </summary>
			[DebuggerNonUserCode]
			public void MergeFrom(CodedInputStream input)
			{
				uint num;
				while ((num = input.ReadTag()) != 0)
				{
					// Tag 8 is field 1 with varint wire type (1 << 3 | 0), and tag 16 is field 2;
					// the same field sent with another wire type yields a different tag and is
					// treated as unknown.
					if (num == 8)
					{
						FrameCount = input.ReadInt32();
					}
					else if (num == 16)
					{
						TargetSerial = input.ReadInt32();
					}
					else
					{
						// MergeFieldFrom consumes the whole unrecognised field from the stream, so
						// the loop stays aligned on the next tag.
						_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
					}
				}
			}

			private void ForceAot()
			{
				new ReflectionUtil.ReflectionHelper<SlingActionActivateInfo, int>();
				new ReflectionUtil.ReflectionHelper<SlingActionActivateInfo, int>();
			}

			/// <summary>
			/// The factory returns a new empty message each time, so each parse starts from default
			/// values before the input is merged in.
			/// </summary>
			private static readonly MessageParser<SlingActionActivateInfo> _parser = new MessageParser<SlingActionActivateInfo>(() => new SlingActionActivateInfo());
		}

		/// <summary>
		/// Carries five fields, four int32 scalars and an optional Vector2 submessage, with proto3
		/// presence rules: scalars are present only when non-zero, Position only when non-null.
		/// </summary>
		public sealed class ComboActionExtendInfo : IMessage<ComboActionExtendInfo>, IMessage, IEquatable<ComboActionExtendInfo>, IDeepCloneable<ComboActionExtendInfo>
		{
			/// <summary>
			/// Holds fields read from the wire that match no known tag; null until the first such
			/// field arrives.
			/// </summary>
			private UnknownFieldSet _unknownFields;

			/// <summary>
			/// Field numbers are the protobuf numbers used to form wire tags; FrameCount 1 becomes
			/// tag 8 and Position 5 becomes tag 42.
			/// </summary>
			public const int FrameCountFieldNumber = 1;

			private int frameCount_;

			public const int OwnerSerialFieldNumber = 2;

			private int ownerSerial_;

			public const int IndexFieldNumber = 3;

			private int index_;

			public const int TargetSerialFieldNumber = 4;

			private int targetSerial_;

			public const int PositionFieldNumber = 5;

			/// <summary>
			/// Null means Position is absent; WriteTo, CalculateSize and GetHashCode all test this
			/// field rather than the property.
			/// </summary>
			private Vector2 position_;

			[DebuggerNonUserCode]
			public ComboActionExtendInfo()
			{
			}

			/// <summary>
			/// Copy constructor used by Clone; other must not be null, since its fields are read
			/// directly.
			/// </summary>
			[DebuggerNonUserCode]
			public ComboActionExtendInfo(ComboActionExtendInfo other)
				: this()
			{
				frameCount_ = other.frameCount_;
				ownerSerial_ = other.ownerSerial_;
				index_ = other.index_;
				targetSerial_ = other.targetSerial_;
				// The nested Position is cloned rather than shared, so editing the copy's Position
				// does not change the source.
				position_ = ((other.position_ != null) ? other.position_.Clone() : null);
				_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
			}

			[DebuggerNonUserCode]
			public static MessageParser<ComboActionExtendInfo> Parser => _parser;

			[DebuggerNonUserCode]
			public static MessageDescriptor Descriptor => Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[6];

			[DebuggerNonUserCode]
			MessageDescriptor IMessage.Descriptor => Descriptor;

			[DebuggerNonUserCode]
			public ComboActionExtendInfo Clone()
			{
				return new ComboActionExtendInfo(this);
			}

			[DebuggerNonUserCode]
			public int FrameCount
			{
				get
				{
					return frameCount_;
				}
				set
				{
					frameCount_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int OwnerSerial
			{
				get
				{
					return ownerSerial_;
				}
				set
				{
					ownerSerial_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int Index
			{
				get
				{
					return index_;
				}
				set
				{
					index_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int TargetSerial
			{
				get
				{
					return targetSerial_;
				}
				set
				{
					targetSerial_ = value;
				}
			}

			/// <summary>
			/// The setter accepts null, which clears the field so it is no longer serialized.
			/// </summary>
			[DebuggerNonUserCode]
			public Vector2 Position
			{
				get
				{
					return position_;
				}
				set
				{
					position_ = value;
				}
			}

			[DebuggerNonUserCode]
			public override bool Equals(object other)
			{
				return Equals(other as ComboActionExtendInfo);
			}

			/// <summary>
			/// Compares every field in declaration order and returns false at the first difference;
			/// two messages with the same known fields but different unknown fields are not equal.
			/// </summary>
			[DebuggerNonUserCode]
			public bool Equals(ComboActionExtendInfo other)
			{
				if ((object)other == null)
				{
					return false;
				}
				if ((object)other == this)
				{
					return true;
				}
				if (FrameCount != other.FrameCount)
				{
					return false;
				}
				if (OwnerSerial != other.OwnerSerial)
				{
					return false;
				}
				if (Index != other.Index)
				{
					return false;
				}
				if (TargetSerial != other.TargetSerial)
				{
					return false;
				}
				// object.Equals treats two null positions as equal and otherwise defers to
				// Vector2's own Equals.
				if (!object.Equals(Position, other.Position))
				{
					return false;
				}
				return object.Equals(_unknownFields, other._unknownFields);
			}

			/// <summary>
			/// Starts at 1 and XORs in the hash of each non-zero or non-null field, so fields at
			/// their defaults do not change the result, matching how Equals treats them.
			/// </summary>
			[DebuggerNonUserCode]
			public override int GetHashCode()
			{
				int num = 1;
				if (FrameCount != 0)
				{
					num ^= FrameCount.GetHashCode();
				}
				if (OwnerSerial != 0)
				{
					num ^= OwnerSerial.GetHashCode();
				}
				if (Index != 0)
				{
					num ^= Index.GetHashCode();
				}
				if (TargetSerial != 0)
				{
					num ^= TargetSerial.GetHashCode();
				}
				if (position_ != null)
				{
					num ^= Position.GetHashCode();
				}
				if (_unknownFields != null)
				{
					num ^= _unknownFields.GetHashCode();
				}
				return num;
			}

			[DebuggerNonUserCode]
			public override string ToString()
			{
				return JsonFormatter.ToDiagnosticString(this);
			}

			/// <summary>
			/// Writes known fields in field-number order, each as its tag followed by its value,
			/// skipping zeros and a null Position.
			/// </summary>
			[DebuggerNonUserCode]
			public void WriteTo(CodedOutputStream output)
			{
				if (FrameCount != 0)
				{
					output.WriteRawTag(8);
					output.WriteInt32(FrameCount);
				}
				if (OwnerSerial != 0)
				{
					output.WriteRawTag(16);
					output.WriteInt32(OwnerSerial);
				}
				if (Index != 0)
				{
					output.WriteRawTag(24);
					output.WriteInt32(Index);
				}
				if (TargetSerial != 0)
				{
					output.WriteRawTag(32);
					output.WriteInt32(TargetSerial);
				}
				// Tag 42 is field 5 with length-delimited wire type (5 << 3 | 2); WriteMessage
				// prefixes the submessage with its length.
				if (position_ != null)
				{
					output.WriteRawTag(42);
					output.WriteMessage(Position);
				}
				// Unknown fields go last, after all known fields, keeping them intact when the
				// message is passed through.
				if (_unknownFields != null)
				{
					_unknownFields.WriteTo(output);
				}
			}

			/// <summary>
			/// Must mirror WriteTo exactly. A negative Index such as -1 costs 1 + 10 bytes, because
			/// int32 varints sign-extend negatives to ten bytes.
			/// </summary>
			[DebuggerNonUserCode]
			public int CalculateSize()
			{
				int num = 0;
				if (FrameCount != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(FrameCount);
				}
				if (OwnerSerial != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(OwnerSerial);
				}
				if (Index != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(Index);
				}
				if (TargetSerial != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(TargetSerial);
				}
				if (position_ != null)
				{
					// ComputeMessageSize includes the length prefix as well as the submessage
					// bytes; the extra 1 is the tag.
					num += 1 + CodedOutputStream.ComputeMessageSize(Position);
				}
				if (_unknownFields != null)
				{
					num += _unknownFields.CalculateSize();
				}
				return num;
			}

			/// <summary>
			/// Non-zero scalars overwrite this instance's values, while Position is merged field by
			/// field rather than replaced.
			/// </summary>
			[DebuggerNonUserCode]
			public void MergeFrom(ComboActionExtendInfo other)
			{
				if (other != null)
				{
					if (other.FrameCount != 0)
					{
						FrameCount = other.FrameCount;
					}
					if (other.OwnerSerial != 0)
					{
						OwnerSerial = other.OwnerSerial;
					}
					if (other.Index != 0)
					{
						Index = other.Index;
					}
					if (other.TargetSerial != 0)
					{
						TargetSerial = other.TargetSerial;
					}
					// A missing Position is created empty first, so the merge has a target;
					// afterwards this instance owns its own Vector2 rather than other's.
					if (other.position_ != null)
					{
						if (position_ == null)
						{
							position_ = new Vector2();
						}
						Position.MergeFrom(other.Position);
					}
					_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
				}
			}

			/// <summary>
			/// Dispatches on each tag until the input ends; repeated scalar tags keep the last
			/// value read.
			/// </summary>
			[DebuggerNonUserCode]
			public void MergeFrom(CodedInputStream input)
			{
				uint num;
				while ((num = input.ReadTag()) != 0)
				{
					switch (num)
					{
					case 8u:
						FrameCount = input.ReadInt32();
						break;
					case 16u:
						OwnerSerial = input.ReadInt32();
						break;
					case 24u:
						Index = input.ReadInt32();
						break;
					case 32u:
						TargetSerial = input.ReadInt32();
						break;
					// Reads into the existing Position when one is present, so several occurrences
					// of field 5 merge into one Vector2 instead of the last one winning.
					case 42u:
						if (position_ == null)
						{
							position_ = new Vector2();
						}
						input.ReadMessage(position_);
						break;
					// Anything else, including a known field number with an unexpected wire type,
					// is stored as unknown and preserved for WriteTo.
					default:
						_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
						break;
					}
				}
			}

			private void ForceAot()
			{
				new ReflectionUtil.ReflectionHelper<ComboActionExtendInfo, int>();
				new ReflectionUtil.ReflectionHelper<ComboActionExtendInfo, int>();
				new ReflectionUtil.ReflectionHelper<ComboActionExtendInfo, int>();
				new ReflectionUtil.ReflectionHelper<ComboActionExtendInfo, int>();
				new ReflectionUtil.ReflectionHelper<ComboActionExtendInfo, Vector2>();
			}

			private static readonly MessageParser<ComboActionExtendInfo> _parser = new MessageParser<ComboActionExtendInfo>(() => new ComboActionExtendInfo());
		}

		/// <summary>
		/// Same layout as ComboActionExtendInfo, except that field 5 is an int32 Damage instead of
		/// a Vector2, so every field is a scalar and zero means absent.
		/// </summary>
		public sealed class ComboActionDamageInfo : IMessage<ComboActionDamageInfo>, IMessage, IEquatable<ComboActionDamageInfo>, IDeepCloneable<ComboActionDamageInfo>
		{
			private UnknownFieldSet _unknownFields;

			public const int FrameCountFieldNumber = 1;

			private int frameCount_;

			public const int OwnerSerialFieldNumber = 2;

			private int ownerSerial_;

			public const int IndexFieldNumber = 3;

			private int index_;

			public const int TargetSerialFieldNumber = 4;

			private int targetSerial_;

			public const int DamageFieldNumber = 5;

			private int damage_;

			[DebuggerNonUserCode]
			public ComboActionDamageInfo()
			{
			}

			/// <summary>
			/// All fields are value types, so only the unknown field set needs a clone to keep the
			/// copy independent.
			/// </summary>
			[DebuggerNonUserCode]
			public ComboActionDamageInfo(ComboActionDamageInfo other)
				: this()
			{
				frameCount_ = other.frameCount_;
				ownerSerial_ = other.ownerSerial_;
				index_ = other.index_;
				targetSerial_ = other.targetSerial_;
				damage_ = other.damage_;
				_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
			}

			[DebuggerNonUserCode]
			public static MessageParser<ComboActionDamageInfo> Parser => _parser;

			/// <summary>
			/// Index 7 among ShotResult's nested descriptors; it must follow the declaration order
			/// used by the descriptor.
			/// </summary>
			[DebuggerNonUserCode]
			public static MessageDescriptor Descriptor => Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[7];

			[DebuggerNonUserCode]
			MessageDescriptor IMessage.Descriptor => Descriptor;

			[DebuggerNonUserCode]
			public ComboActionDamageInfo Clone()
			{
				return new ComboActionDamageInfo(this);
			}

			[DebuggerNonUserCode]
			public int FrameCount
			{
				get
				{
					return frameCount_;
				}
				set
				{
					frameCount_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int OwnerSerial
			{
				get
				{
					return ownerSerial_;
				}
				set
				{
					ownerSerial_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int Index
			{
				get
				{
					return index_;
				}
				set
				{
					index_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int TargetSerial
			{
				get
				{
					return targetSerial_;
				}
				set
				{
					targetSerial_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int Damage
			{
				get
				{
					return damage_;
				}
				set
				{
					damage_ = value;
				}
			}

			[DebuggerNonUserCode]
			public override bool Equals(object other)
			{
				return Equals(other as ComboActionDamageInfo);
			}

			/// <summary>
			/// Checks reference identity first as a shortcut, then each scalar, then the unknown
			/// fields.
			/// </summary>
			[DebuggerNonUserCode]
			public bool Equals(ComboActionDamageInfo other)
			{
				if ((object)other == null)
				{
					return false;
				}
				if ((object)other == this)
				{
					return true;
				}
				if (FrameCount != other.FrameCount)
				{
					return false;
				}
				if (OwnerSerial != other.OwnerSerial)
				{
					return false;
				}
				if (Index != other.Index)
				{
					return false;
				}
				if (TargetSerial != other.TargetSerial)
				{
					return false;
				}
				if (Damage != other.Damage)
				{
					return false;
				}
				return object.Equals(_unknownFields, other._unknownFields);
			}

			/// <summary>
			/// A message with all fields zero and no unknown fields hashes to 1, and so does any
			/// message equal to it.
			/// </summary>
			[DebuggerNonUserCode]
			public override int GetHashCode()
			{
				int num = 1;
				if (FrameCount != 0)
				{
					num ^= FrameCount.GetHashCode();
				}
				if (OwnerSerial != 0)
				{
					num ^= OwnerSerial.GetHashCode();
				}
				if (Index != 0)
				{
					num ^= Index.GetHashCode();
				}
				if (TargetSerial != 0)
				{
					num ^= TargetSerial.GetHashCode();
				}
				if (Damage != 0)
				{
					num ^= Damage.GetHashCode();
				}
				if (_unknownFields != null)
				{
					num ^= _unknownFields.GetHashCode();
				}
				return num;
			}

			[DebuggerNonUserCode]
			public override string ToString()
			{
				return JsonFormatter.ToDiagnosticString(this);
			}

			/// <summary>
			/// Field order and zero-skipping must stay in step with CalculateSize, since callers
			/// may size a buffer from it before writing.
			/// </summary>
			[DebuggerNonUserCode]
			public void WriteTo(CodedOutputStream output)
			{
				if (FrameCount != 0)
				{
					output.WriteRawTag(8);
					output.WriteInt32(FrameCount);
				}
				if (OwnerSerial != 0)
				{
					output.WriteRawTag(16);
					output.WriteInt32(OwnerSerial);
				}
				if (Index != 0)
				{
					output.WriteRawTag(24);
					output.WriteInt32(Index);
				}
				if (TargetSerial != 0)
				{
					output.WriteRawTag(32);
					output.WriteInt32(TargetSerial);
				}
				// Tag 40 is field 5 with varint wire type (5 << 3 | 0); a Damage of 0 is not
				// written and reads back as 0.
				if (Damage != 0)
				{
					output.WriteRawTag(40);
					output.WriteInt32(Damage);
				}
				if (_unknownFields != null)
				{
					_unknownFields.WriteTo(output);
				}
			}

			/// <summary>
			/// For example, FrameCount 1 and Damage 150 give (1 + 1) + (1 + 2) = 5 bytes.
			/// </summary>
			[DebuggerNonUserCode]
			public int CalculateSize()
			{
				int num = 0;
				if (FrameCount != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(FrameCount);
				}
				if (OwnerSerial != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(OwnerSerial);
				}
				if (Index != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(Index);
				}
				if (TargetSerial != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(TargetSerial);
				}
				if (Damage != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(Damage);
				}
				if (_unknownFields != null)
				{
					num += _unknownFields.CalculateSize();
				}
				return num;
			}

			/// <summary>
			/// Because zeros are skipped, merging cannot reset a field to 0; a caller that needs
			/// that must assign the property directly.
			/// </summary>
			[DebuggerNonUserCode]
			public void MergeFrom(ComboActionDamageInfo other)
			{
				if (other != null)
				{
					if (other.FrameCount != 0)
					{
						FrameCount = other.FrameCount;
					}
					if (other.OwnerSerial != 0)
					{
						OwnerSerial = other.OwnerSerial;
					}
					if (other.Index != 0)
					{
						Index = other.Index;
					}
					if (other.TargetSerial != 0)
					{
						TargetSerial = other.TargetSerial;
					}
					if (other.Damage != 0)
					{
						Damage = other.Damage;
					}
					_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
				}
			}

			/// <summary>
			/// Each case assigns straight from the stream, so a later occurrence of a field
			/// replaces an earlier one.
			/// </summary>
			[DebuggerNonUserCode]
			public void MergeFrom(CodedInputStream input)
			{
				uint num;
				while ((num = input.ReadTag()) != 0)
				{
					switch (num)
					{
					case 8u:
						FrameCount = input.ReadInt32();
						break;
					case 16u:
						OwnerSerial = input.ReadInt32();
						break;
					case 24u:
						Index = input.ReadInt32();
						break;
					case 32u:
						TargetSerial = input.ReadInt32();
						break;
					// Damage arrives as a varint under tag 40; a length-delimited field 5 would
					// carry tag 42 and fall to default.
					case 40u:
						Damage = input.ReadInt32();
						break;
					default:
						_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
						break;
					}
				}
			}

			private void ForceAot()
			{
				new ReflectionUtil.ReflectionHelper<ComboActionDamageInfo, int>();
				new ReflectionUtil.ReflectionHelper<ComboActionDamageInfo, int>();
				new ReflectionUtil.ReflectionHelper<ComboActionDamageInfo, int>();
				new ReflectionUtil.ReflectionHelper<ComboActionDamageInfo, int>();
				new ReflectionUtil.ReflectionHelper<ComboActionDamageInfo, int>();
			}

			private static readonly MessageParser<ComboActionDamageInfo> _parser = new MessageParser<ComboActionDamageInfo>(() => new ComboActionDamageInfo());
		}

		public sealed partial class SlingActionExtendInfo : IMessage<SlingActionExtendInfo>, IMessage, IEquatable<SlingActionExtendInfo>, IDeepCloneable<SlingActionExtendInfo>
		{
			/// <summary>
			/// Same shape as ComboActionExtendInfo, with the same five fields and tags but its own
			/// descriptor slot; unrecognised tags are kept here.
			/// </summary>
			private UnknownFieldSet _unknownFields;

			public const int FrameCountFieldNumber = 1;

			private int frameCount_;

			public const int OwnerSerialFieldNumber = 2;

			private int ownerSerial_;

			public const int IndexFieldNumber = 3;

			private int index_;

			public const int TargetSerialFieldNumber = 4;

			private int targetSerial_;

			public const int PositionFieldNumber = 5;

			private Vector2 position_;

			[DebuggerNonUserCode]
			public SlingActionExtendInfo()
			{
			}

			/// <summary>
			/// Deep-copies Position through its Clone so the two messages never share one Vector2.
			/// </summary>
			[DebuggerNonUserCode]
			public SlingActionExtendInfo(SlingActionExtendInfo other)
				: this()
			{
				frameCount_ = other.frameCount_;
				ownerSerial_ = other.ownerSerial_;
				index_ = other.index_;
				targetSerial_ = other.targetSerial_;
				position_ = ((other.position_ != null) ? other.position_.Clone() : null);
				_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
			}

			[DebuggerNonUserCode]
			public static MessageParser<SlingActionExtendInfo> Parser => _parser;

			/// <summary>
			/// Index 8 among ShotResult's nested descriptors; reordering the nested types would
			/// break this lookup.
			/// </summary>
			[DebuggerNonUserCode]
			public static MessageDescriptor Descriptor => Dratavex.Network.Protocol.ShotResult.Descriptor.NestedTypes[8];

			[DebuggerNonUserCode]
			MessageDescriptor IMessage.Descriptor => Descriptor;

			[DebuggerNonUserCode]
			public SlingActionExtendInfo Clone()
			{
				return new SlingActionExtendInfo(this);
			}

			[DebuggerNonUserCode]
			public int FrameCount
			{
				get
				{
					return frameCount_;
				}
				set
				{
					frameCount_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int OwnerSerial
			{
				get
				{
					return ownerSerial_;
				}
				set
				{
					ownerSerial_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int Index
			{
				get
				{
					return index_;
				}
				set
				{
					index_ = value;
				}
			}

			[DebuggerNonUserCode]
			public int TargetSerial
			{
				get
				{
					return targetSerial_;
				}
				set
				{
					targetSerial_ = value;
				}
			}

			[DebuggerNonUserCode]
			public Vector2 Position
			{
				get
				{
					return position_;
				}
				set
				{
					position_ = value;
				}
			}

			[DebuggerNonUserCode]
			public override bool Equals(object other)
			{
				return Equals(other as SlingActionExtendInfo);
			}

			/// <summary>
			/// Position equality relies on Vector2's Equals; a null Position equals only another
			/// null Position.
			/// </summary>
			[DebuggerNonUserCode]
			public bool Equals(SlingActionExtendInfo other)
			{
				if ((object)other == null)
				{
					return false;
				}
				if ((object)other == this)
				{
					return true;
				}
				if (FrameCount != other.FrameCount)
				{
					return false;
				}
				if (OwnerSerial != other.OwnerSerial)
				{
					return false;
				}
				if (Index != other.Index)
				{
					return false;
				}
				if (TargetSerial != other.TargetSerial)
				{
					return false;
				}
				if (!object.Equals(Position, other.Position))
				{
					return false;
				}
				return object.Equals(_unknownFields, other._unknownFields);
			}

			/// <summary>
			/// XOR ignores field order, so swapped values in two int fields give equal hashes;
			/// Equals still tells such messages apart.
			/// </summary>
			[DebuggerNonUserCode]
			public override int GetHashCode()
			{
				int num = 1;
				if (FrameCount != 0)
				{
					num ^= FrameCount.GetHashCode();
				}
				if (OwnerSerial != 0)
				{
					num ^= OwnerSerial.GetHashCode();
				}
				if (Index != 0)
				{
					num ^= Index.GetHashCode();
				}
				if (TargetSerial != 0)
				{
					num ^= TargetSerial.GetHashCode();
				}
				if (position_ != null)
				{
					num ^= Position.GetHashCode();
				}
				if (_unknownFields != null)
				{
					num ^= _unknownFields.GetHashCode();
				}
				return num;
			}

			[DebuggerNonUserCode]
			public override string ToString()
			{
				return JsonFormatter.ToDiagnosticString(this);
			}

			/// <summary>
			/// Writes tags 8, 16, 24, 32 and then 42 for a non-null Position, followed by any
			/// unknown fields.
			/// </summary>
			[DebuggerNonUserCode]
			public void WriteTo(CodedOutputStream output)
			{
				if (FrameCount != 0)
				{
					output.WriteRawTag(8);
					output.WriteInt32(FrameCount);
				}
				if (OwnerSerial != 0)
				{
					output.WriteRawTag(16);
					output.WriteInt32(OwnerSerial);
				}
				if (Index != 0)
				{
					output.WriteRawTag(24);
					output.WriteInt32(Index);
				}
				if (TargetSerial != 0)
				{
					output.WriteRawTag(32);
					output.WriteInt32(TargetSerial);
				}
				if (position_ != null)
				{
					output.WriteRawTag(42);
					output.WriteMessage(Position);
				}
				if (_unknownFields != null)
				{
					_unknownFields.WriteTo(output);
				}
			}

			/// <summary>
			/// With only Position set, the size is 1 tag byte plus the length prefix plus the
			/// submessage bytes as computed by ComputeMessageSize.
			/// </summary>
			[DebuggerNonUserCode]
			public int CalculateSize()
			{
				int num = 0;
				if (FrameCount != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(FrameCount);
				}
				if (OwnerSerial != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(OwnerSerial);
				}
				if (Index != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(Index);
				}
				if (TargetSerial != 0)
				{
					num += 1 + CodedOutputStream.ComputeInt32Size(TargetSerial);
				}
				if (position_ != null)
				{
					num += 1 + CodedOutputStream.ComputeMessageSize(Position);
				}
				if (_unknownFields != null)
				{
					num += _unknownFields.CalculateSize();
				}
				return num;
			}

			/// <summary>
			/// Non-zero scalars from other win; Position is merged into this instance's Vector2,
			/// creating one when absent.
			/// </summary>
			[DebuggerNonUserCode]
			public void MergeFrom(SlingActionExtendInfo other)
			{
				if (other != null)
				{
					if (other.FrameCount != 0)
					{
						FrameCount = other.FrameCount;
					}
					if (other.OwnerSerial != 0)
					{
						OwnerSerial = other.OwnerSerial;
					}
					if (other.Index != 0)
					{
						Index = other.Index;
					}
					if (other.TargetSerial != 0)
					{
						TargetSerial = other.TargetSerial;
					}
					// Checks other's backing field rather than its property, so a null Position on
					// other leaves this one untouched.
					if (other.position_ != null)
					{
						if (position_ == null)
						{
							position_ = new Vector2();
						}
						Position.MergeFrom(other.Position);
					}
					_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
				}
			}

			/// <summary>
			/// Stops when ReadTag returns 0; a truncated or malformed stream fails inside the
			/// CodedInputStream reads rather than here.
			/// </summary>
			[DebuggerNonUserCode]
			public void MergeFrom(CodedInputStream input)
			{
				uint num;
				while ((num = input.ReadTag()) != 0)
				{
					switch (num)
					{
					case 8u:
						FrameCount = input.ReadInt32();
						break;
					case 16u:
						OwnerSerial = input.ReadInt32();
						break;
					case 24u:
						Index = input.ReadInt32();
						break;
					case 32u:
						TargetSerial = input.ReadInt32();
						break;
					// Reuses any existing Position, so data already set on it is merged with the
					// incoming submessage, not cleared.
					case 42u:
						if (position_ == null)
						{
							position_ = new Vector2();
						}
						input.ReadMessage(position_);
						break;
					default:
						_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
						break;
					}
				}
			}

			/// <summary>
			/// Shared parser whose factory gives each parse a fresh, empty SlingActionExtendInfo.
			/// </summary>
			private static readonly MessageParser<SlingActionExtendInfo> _parser = new MessageParser<SlingActionExtendInfo>(() => new SlingActionExtendInfo());
		}
	}
}
