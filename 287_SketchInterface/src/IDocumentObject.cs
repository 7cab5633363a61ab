/*
 * Gives implementing document objects a read-only 64-bit ID with no setter.
 */
using System;

namespace Sketch.Interface {
	public interface IDocumentObject {
		Int64 ID { get; }
	}
}
