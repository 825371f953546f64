/*
 * Callback reporting items processed, total items and an exception.
 */
using System;

namespace Cysaren.ServerSentinel.Model {
	public delegate void ProgressDelegate(int itemsProcessed, int totalItems, Exception exception);
}
