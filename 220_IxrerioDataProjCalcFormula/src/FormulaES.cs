using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula {
}
