// usingだけが名前を挙げる名前空間(型は使われない)
namespace MireRia.Model { }
namespace MireRia.DAC { }
namespace MireRia.BIZ { }
namespace MireRia.Common.Model { }
namespace sEasyControls.library.EasyGrid.Common { }
