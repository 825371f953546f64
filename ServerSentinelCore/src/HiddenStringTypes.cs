// Types that only the hidden-string calls name (typeof arguments); they hold nothing.
internal sealed class ႭႥ { }

internal sealed class bz { }

internal sealed class cb<T1, T2, T3> { }

internal sealed class ႤႰ { }

namespace Cysaren.DataModel
{
    internal sealed class ExecutionState { }

    internal sealed class EFileShare { }

    internal sealed class EFileAttributes { }
}

namespace Cysaren.DataModel.ListView
{
    internal sealed class SensorDataListViewHelper { }
}

namespace Cysaren.DataModel.Management
{
    internal sealed class CheckTimeComparer { }
}
