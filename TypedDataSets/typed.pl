# Gives the classes Mono's "xsd /dataset" writes the shape of Visual Studio's typed DataSets, which the
# callers use: partial classes, tables as TypedTableBase<XRow> (typed LINQ and foreach) with public
# constructors and column properties. Usage: perl typed.pl file.cs ...
undef $/;
for my $f (@ARGV) {
    open(my $in, '<', $f) or die "$f: $!"; my $s = <$in>; close $in;
    $s =~ s/public class (\w+) : System\.Data\.DataSet/public partial class $1 : System.Data.DataSet/g;
    $s =~ s/public class (\w+)Row : System\.Data\.DataRow/public partial class $1Row : System.Data.DataRow/g;
    $s =~ s/public class (\w+)DataTable : System\.Data\.DataTable, System\.Collections\.IEnumerable/public partial class $1DataTable : System.Data.TypedTableBase<$1Row>/g;
    $s =~ s/internal (\w+)DataTable\(\) :\s*base\(("[^"]*")\) \{/public $1DataTable() {\n                this.TableName = $2;/g;
    $s =~ s/internal (\w+)DataTable\(System\.Data\.DataTable table\) :\s*base\(table\.TableName\) \{/internal $1DataTable(System.Data.DataTable table) {\n                this.TableName = table.TableName;/g;
    $s =~ s/public System\.Collections\.IEnumerator GetEnumerator\(\) \{\s*return this\.Rows\.GetEnumerator\(\);\s*\}//g;
    $s =~ s/internal System\.Data\.DataColumn (\w+)Column \{/public System.Data.DataColumn $1Column {/g;
    open(my $out, '>', $f) or die "$f: $!"; print $out $s; close $out;
}
